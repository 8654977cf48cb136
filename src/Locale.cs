/*
 * Wraps a language code with the resource manager that holds its strings, so text can be looked up
 * by key; instances come only from Get because the constructor is private.
 */
using System;
using System.Resources;
using System.Windows.Forms;


namespace PocketPazaak
{
	public class Locale
	{

	private string name;
	private ResourceManager resMan;

	private Locale(string name, ResourceManager resMan)
	{
		this.name = name;
		this.resMan = resMan;
	}
        
        /// <summary>
        /// Only "eo" and "ru" match exactly; any other code, null included, falls back to English,
        /// and calling Equals on the literal keeps a null lang from throwing.
        /// </summary>
        public static Locale Get(string lang)
        {
            if ("eo".Equals(lang))
            {
                return new Locale("eo", locale.eo.ResourceManager);
            }
            else if ("ru".Equals(lang))
            {
                return new Locale("ru", locale.ru.ResourceManager);
            }
            else
            {
                return new Locale("en", locale.en.ResourceManager);
            }
        }

	public string Name
	{
	    get
	    {
		return name;
	    }
	}

	public string this[string name] {
		get { return resMan.GetString(name); }
	}
	
}
}
