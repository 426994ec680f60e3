/*
 * Plays the notice.wav file from the executable's folder, and logs instead of playing when the
 * file is missing.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using System.IO;
using System.Media;

namespace RENBEDOR.Service.Logic
{
    public class WavPlayerService
    {
        private static string _wavFilePath;
        private string WavFilePath
        {
            get
            {
                // The path is built on first read and cached in a static field, so it stays fixed
                // from then on.
                if (string.IsNullOrEmpty(_wavFilePath))
                    _wavFilePath = CommonStatic.exeDirPath + "\\notice.wav";
                return _wavFilePath;
            }
        }

        private static WavPlayerService instance;
        public static WavPlayerService GetInstance()
        {
            if (instance == null)
                instance = new WavPlayerService();
            return instance;
        }

        private WavPlayerService()
        {

        }

        public void PlayMusic()
        {
            if (!File.Exists(this.WavFilePath))
            {
                UtilForLog.Insert(string.Format("播放文件<{0}>不存在", this.WavFilePath));
                return;
            }
            SoundPlayer player = new SoundPlayer(this.WavFilePath);
            // SoundPlayer.Play plays on another thread and returns at once; a new SoundPlayer is
            // made on each call.
            player.Play();
        }
    }
}
