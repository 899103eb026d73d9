// Stand-in for the Windows Media Player ActiveX control (AxWMPLib/WMPLib) that MainForm's sound
// alarm uses. It plays no sound: play() and stop() only change playState, which a run can read.
// It derives from Control, since an AxHost-derived control throws when shown under Mono.
using System.ComponentModel;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState { wmppsUndefined = 0, wmppsStopped = 1, wmppsPaused = 2, wmppsPlaying = 3 }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        public AxWindowsMediaPlayer() { Ctlcontrols = new PlayerControls(this); }

        public AxHost.State OcxState { get; set; }

        public string URL { get; set; }

        public PlayerControls Ctlcontrols { get; private set; }

        public WMPLib.WMPPlayState playState { get; internal set; }

        public void BeginInit() { }

        public void EndInit() { }

        public class PlayerControls
        {
            private readonly AxWindowsMediaPlayer player;

            internal PlayerControls(AxWindowsMediaPlayer player) { this.player = player; }

            public void play()
            {
                player.playState = string.IsNullOrEmpty(player.URL) ? WMPLib.WMPPlayState.wmppsUndefined : WMPLib.WMPPlayState.wmppsPlaying;
            }

            public void stop() { player.playState = WMPLib.WMPPlayState.wmppsStopped; }
        }
    }
}
