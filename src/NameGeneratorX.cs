/*
 * Packs a list of names into a compact binary table and picks names from it. Generate reads the
 * embedded text list, one name per line, and writes an index of 3 bytes per name (a 16-bit start
 * offset, then an 8-bit length), followed by every name's characters as ASCII. GetName(int) reads
 * that same layout back from the embedded .dat resource, and the other overloads only choose the
 * index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace PocketPazaak {
	public class NameGeneratorX {

		private static Random rand = new Random();

		public static void Generate() {
			using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("PocketPazaak.locale.names.txt")) {
				using (StreamReader read = new StreamReader(s)) {
					List<string> names = new List<string>();
					while (true) {
						string line = read.ReadLine();
						if (line == null) {
							break;
						}
						names.Add(line);
					}
					using (BinaryWriter w = new BinaryWriter(new FileStream("d:\\Temp\\names.dat", FileMode.Create), Encoding.ASCII)) {
						// The text starts right after the index. With names "Ab" and "Cde" the
						// index is 6 bytes, giving entries (6, 2) and (8, 3). Offsets are 16-bit,
						// so the index and the text together must fit in 65535 bytes.
						int startBytes = 3 * names.Count;
						ushort currentStart = (ushort) startBytes;
						foreach (string name in names) {
							w.Write(currentStart);
							w.Write((byte) name.Length);
							currentStart += (ushort) name.Length;
						}
						foreach (string name in names) {
							w.Write(name.ToCharArray());
						}
						w.Flush();
						w.Close();
					}
				}
			}
		}

		public static string GetName() {
			// Draws an index from 0 to 899.
			return GetName(rand.Next(900));
		}

		public static string GetName(Race race) {
			// Each race owns a block of 100 entries, so race value 2 gives indexes 200 to 299.
			return GetName(((int) race) * 100 + rand.Next(100));
		}

		public static string GetName(int index) {
			using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("PocketPazaak.locale.names.dat")) {
				using (BinaryReader read = new BinaryReader(s, Encoding.ASCII)) {
					// Entry N begins at byte 3 * N, and the offset stored there counts from the
					// start of the stream.
					s.Seek(3 * index, SeekOrigin.Begin);
					ushort start = read.ReadUInt16();
					byte length = read.ReadByte();
					s.Seek(start, SeekOrigin.Begin);
					return new string(read.ReadChars(length));
				}
			}
		}
	}
}
