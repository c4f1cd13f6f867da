/*
 * Exposes static methods and enums under the Un4seen.Bass namespace, and each call is forwarded to
 * ManagedBass.Bass. No state is kept here. Enum arguments and results cross between the two sets
 * of types by numeric casts. Return values come straight back from ManagedBass, except for the
 * volume setter, which derives its result.
 */
using System;

namespace Un4seen.Bass
{
    internal static class BassNet
    {
        /// <summary>
        /// Ignores both arguments and returns at once, so calling it or not changes nothing.
        /// </summary>
        public static void Registration(string email, string registrationCode)
        {
            return;
        }
    }

    internal static class Bass
    {
        public static bool BASS_Init(int device, int frequency, BASSInit flags, nint window)
        {
            // The flags cast keeps the numeric value, and a zero pointer fills ManagedBass's final
            // argument.
            return ManagedBass.Bass.Init(device, frequency, (ManagedBass.DeviceInitFlags)flags, window, IntPtr.Zero);
        }

        public static bool BASS_Free()
        {
            return ManagedBass.Bass.Free();
        }

        public static int BASS_ErrorGetCode()
        {
            return (int)ManagedBass.Bass.LastError;
        }

        public static bool BASS_SetConfig(BASSConfig option, int value)
        {
            return ManagedBass.Bass.Configure((ManagedBass.Configuration)option, value);
        }

        public static bool BASS_SetVolume(float volume)
        {
            // The Volume setter returns nothing, so success is read back from LastError right
            // after the assignment; any code other than Errors.OK yields false.
            ManagedBass.Bass.Volume = volume;
            return ManagedBass.Bass.LastError == ManagedBass.Errors.OK;
        }

        public static float BASS_GetVolume()
        {
            // ManagedBass reports volume as a double, narrowed here to float.
            return (float)ManagedBass.Bass.Volume;
        }

        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            return ManagedBass.Bass.CreateStream(file, offset, length, (ManagedBass.BassFlags)flags);
        }

        public static bool BASS_StreamFree(int handle)
        {
            return ManagedBass.Bass.StreamFree(handle);
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            return ManagedBass.Bass.ChannelPlay(handle, restart);
        }

        public static bool BASS_ChannelPause(int handle)
        {
            return ManagedBass.Bass.ChannelPause(handle);
        }

        public static bool BASS_ChannelStop(int handle)
        {
            return ManagedBass.Bass.ChannelStop(handle);
        }

        public static BASSActive BASS_ChannelIsActive(int handle)
        {
            // An enum cast never throws: a state with no named member here, such as 2, comes back
            // as an unnamed BASSActive value.
            return (BASSActive)ManagedBass.Bass.ChannelIsActive(handle);
        }

        /// <summary>
        /// With the default BASS_POS_BYTES (0), the length is in bytes; BASS_ChannelBytes2Seconds
        /// turns such a byte count into seconds.
        /// </summary>
        public static long BASS_ChannelGetLength(int handle, BASSMode mode = BASSMode.BASS_POS_BYTES)
        {
            return ManagedBass.Bass.ChannelGetLength(handle, (ManagedBass.PositionFlags)mode);
        }

        public static long BASS_ChannelGetPosition(int handle, BASSMode mode = BASSMode.BASS_POS_BYTES)
        {
            return ManagedBass.Bass.ChannelGetPosition(handle, (ManagedBass.PositionFlags)mode);
        }

        public static bool BASS_ChannelSetPosition(int handle, long position, BASSMode mode)
        {
            return ManagedBass.Bass.ChannelSetPosition(handle, position, (ManagedBass.PositionFlags)mode);
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long position)
        {
            return ManagedBass.Bass.ChannelBytes2Seconds(handle, position);
        }

        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attribute, float value)
        {
            return ManagedBass.Bass.ChannelSetAttribute(handle, (ManagedBass.ChannelAttribute)attribute, value);
        }

        public static bool BASS_ChannelSlideAttribute(int handle, BASSAttribute attribute, float value, int milliseconds)
        {
            // Milliseconds is the slide time; the fixed false fills ManagedBass's extra final
            // argument.
            return ManagedBass.Bass.ChannelSlideAttribute(handle, (ManagedBass.ChannelAttribute)attribute, value, milliseconds, false);
        }
    }

    /// <summary>
    /// These enums hold only the members in use, and their numbers pass unchanged through casts to
    /// ManagedBass enums, so each value must equal its ManagedBass counterpart.
    /// </summary>
    internal enum BASSActive
    {
        BASS_ACTIVE_STOPPED = 0,
        BASS_ACTIVE_PLAYING = 1,
        BASS_ACTIVE_PAUSED = 3
    }

    internal enum BASSAttribute
    {
        BASS_ATTRIB_VOL = 2
    }

    internal enum BASSConfig
    {
        BASS_CONFIG_BUFFER = 0,
        BASS_CONFIG_ASYNCFILE_BUFFER = 45
    }

    /// <summary>
    /// Members combine bitwise: BASS_STREAM_AUTOFREE | BASS_ASYNCFILE is 0x40040000, passed whole
    /// to BassFlags.
    /// </summary>
    [Flags]
    internal enum BASSFlag
    {
        BASS_STREAM_AUTOFREE = 0x40000,
        BASS_ASYNCFILE = 0x40000000
    }

    internal enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    internal enum BASSMode
    {
        BASS_POS_BYTES = 0
    }
}
