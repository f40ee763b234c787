/*
 * Shows the sale confirmation with the values the opener passes in a bundle and reports the
 * player's answer. Only Confirm raises onConfirmed, and it does so before the fade-out starts;
 * Cancel closes without raising anything.
 */
using System;

namespace ViewModel
{
    /// <summary>
    /// Confirmation before selling equipment: the chosen items' textures and stars and the money
    /// the sale brings. Confirm tells the opener to go ahead (onConfirmed); both buttons close
    /// the box.
    /// </summary>
    [ViewModel(typeof(View.PanelSaleMsgBoxView))]
    public class PanelSaleMsgBoxVM : BaseVM
    {
        public class Parameters
        {
            public long getMoney;
            public string[] material;
            public string[] materialStar;
        }

        public PanelSaleMsgBoxVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                // N0 adds group separators; for example, 15000 shows as 15,000. Without a bundle
                // the text stays "0".
                getMoney = string.Format("{0:N0}", parameters.getMoney);
                // Null arrays are ignored, so the view always gets an array, possibly an empty
                // one.
                if (parameters.material != null) material = parameters.material;
                if (parameters.materialStar != null) materialStar = parameters.materialStar;
            }
        }

        public event Action onConfirmed;

        private string _getMoney = "0";
        public string getMoney
        {
            get { return _getMoney; }
            set { SetProperty(ref _getMoney, value, () => getMoney); }
        }

        private string[] _material = new string[0];
        public string[] material
        {
            get { return _material; }
            set { SetProperty(ref _material, value, () => material); }
        }

        private string[] _materialStar = new string[0];
        public string[] materialStar
        {
            get { return _materialStar; }
            set { SetProperty(ref _materialStar, value, () => materialStar); }
        }

        public void Cancel()
        {
            FadeOutNClose();
        }

        public void Confirm()
        {
            if (onConfirmed != null)
            {
                onConfirmed();
            }
            FadeOutNClose();
        }
    }
}
