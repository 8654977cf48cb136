/*
 * Stand-in for the three functions of the pocket device's system library (coredll.dll) that
 * src/Sound.cs calls, so the program runs under Mono on Linux. It plays nothing: PlaySound
 * reports success, and the wave-out volume is only kept in memory.
 */

static int volume;

int PlaySound(const void *sound, void *module, int flags)
{
	return 1;
}

int waveOutSetVolume(void *device, int value)
{
	volume = value;
	return 0;
}

int waveOutGetVolume(void *device, int *value)
{
	*value = volume;
	return 0;
}
