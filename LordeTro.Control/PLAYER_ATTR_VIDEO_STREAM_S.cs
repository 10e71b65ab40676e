using System.Runtime.InteropServices;

namespace LordeTro.Control
{
    /// <summary>
    /// Video stream attributes handed to the player.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PLAYER_ATTR_VIDEO_STREAM_S
    {
        public int codec;
        public int width;
        public int height;
        public int frameRate;
    }
}
