/*
 * Backs the stage test panel. The two stage-number fields start from values saved in PlayerPrefs.
 * Start checks them, saves them back and hands the range to StageTestVM, and ClearLog removes the
 * log file. The fields are strings so the view can bind text inputs to them directly.
 */
using System.IO;
using UnityEngine;

namespace ViewModel
{
    /// <summary>
    /// Controls of the stage test scene: the first and last stage to fight (kept in the player
    /// preferences), Start to run them through StageTestVM, and Clear Log.
    /// </summary>
    [ViewModel(typeof(View.PanelStageTestView))]
    public class PanelStageTestVM : BaseVM
    {
        public PanelStageTestVM(VMBundle parameterBundle = null) : base(null)
        {
            // Defaults 1 and 3 apply until Start has saved a range once; the saved ints are shown
            // as text.
            _fromStage = PlayerPrefs.GetInt("testing stage left", 1).ToString();
            _toStage = PlayerPrefs.GetInt("testing stage last", 3).ToString();
        }

        private string _fromStage;
        public string fromStage
        {
            get { return _fromStage; }
            set { SetProperty(ref _fromStage, value, () => fromStage); }
        }

        private string _toStage;
        public string toStage
        {
            get { return _toStage; }
            set { SetProperty(ref _toStage, value, () => toStage); }
        }

        public void Start()
        {
            int from, to;
            // Both fields must parse as integers and form an ascending or single-stage range: "5"
            // to "3" or an empty field stops here with a message, while "4" to "4" tests one
            // stage.
            if (!int.TryParse(fromStage, out from) || !int.TryParse(toStage, out to) || from > to)
            {
                MessageVM.CreateMessage("Error", "Enter the first and the last stage number.", "OK", null);
                return;
            }
            // Saved only after validation, so a bad entry never replaces the remembered range.
            PlayerPrefs.SetInt("testing stage left", from);
            PlayerPrefs.SetInt("testing stage last", to);
            Instance<StageTestVM>().StartTest(from, to);
        }

        public void ClearLog()
        {
            // The log is looked up under Application.persistentDataPath by Logging.FileName; if it
            // does not exist nothing happens.
            var path = Path.Combine(Application.persistentDataPath, Logging.FileName);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
