/*
 * Holds a board's audio input and output volume as plain integer properties on a GlobalizedObject
 * base, with no range check on either setter.
 */
using Tellazo.Common;

namespace AutoConfigTool
{
    public class BoardParam : GlobalizedObject
    {
        /// <summary>
        /// 板卡类型
        /// </summary>
        private string _board;

        /// <summary>
        /// 视频输入
        /// </summary>
        private string _sensor;

        /// <summary>
        /// 音频输入音量
        /// </summary>
        private int _audioInVolume;
        /// <summary>
        /// Any int is stored as given, including negative values.
        /// </summary>
        public int AudioInVolume
        {
            get { return _audioInVolume; }
            set { _audioInVolume = value; }
        }

        /// <summary>
        /// 音频输出音量
        /// </summary>
        private int _audioOutVolume;
        public int AudioOutVolume
        {
            get { return _audioOutVolume; }
            set { _audioOutVolume = value; }
        }

    }



}
