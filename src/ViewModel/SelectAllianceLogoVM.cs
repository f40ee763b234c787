/*
 * Lets the player pick an alliance logo made of a base and a crest, either free or for a gem cost.
 * The constructor applies the paid flag first, then listens to the static
 * LogoEntryVM.onLogoChanged event, resets the logo and builds two selection grids whose entries
 * carry a key and a two-digit id. Picks made in the grid or by Random are stored in
 * AllianceService and previewed through UpdateLogo, while Confirm commits them, and when paid also
 * sends them to the server. Dispose removes the event handler so the static event no longer calls
 * a closed panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using Model.Game;
using Service;


namespace ViewModel
{
    [ViewModel(typeof(View.SelectAllianceLogoView))]//SelectAllianceLogo
    public class SelectAllianceLogoVM : BaseVM
    {
        public class Parameters
        {
            public bool paid;
        }

        #region variable assignment (Automatically assigned.DO NOT MODIFY!!!)

        private bool _paid;
        private LogoRowVM.Parameters[] _baseRows;
        private LogoRowVM.Parameters[] _crestRows;
        private string _gem = "gem";
        private string _logoBase = "gem";
        private string _logoCrest = "gem";

        #endregion


        #region constructor

        public SelectAllianceLogoVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                // UpdateContent runs before the grids are built so that paid and gem are set from
                // the bundle; without a bundle, paid stays false and gem keeps its placeholder.
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            LogoEntryVM.onLogoChanged += UpdateLogo;
            AllianceService.ResetLogo();

            // logoBase and logoCrest start from the confirmed values, read after the reset call.
            logoBase = AllianceService.GetLogoConfirmed(AllianceService.LogoBaseKey);
            logoCrest = AllianceService.GetLogoConfirmed(AllianceService.LogoCrestKey);

            List<LogoRowVM.Parameters> rows = new List<LogoRowVM.Parameters>();
            // Base grid: 9 rows of 6 entries, with ids 1 to 54. For row 2, column 3 the id is
            // 2*6+3+1 = 16, stored as "16"; id 5 is stored as "05".
            for (int i = 0; i < 9; ++i)
            {
                List<LogoEntryVM.Parameters> entries = new List<LogoEntryVM.Parameters>();
                for (int j = 0; j < 6; ++j)
                {
                    int id = i * 6 + j + 1;

                    entries.Add(new LogoEntryVM.Parameters
                    {
                        key = AllianceService.LogoBaseKey,
                        valueId = string.Format("{0:D2}", id)
                    });
                }

                rows.Add(new LogoRowVM.Parameters
                {
                    logoEntries = entries.ToArray()
                });
            }
            baseRows = rows.ToArray();

            // Clearing does not affect baseRows, which ToArray already copied into its own array.
            rows.Clear();
            // Crest grid: 8 rows of 7 entries, with ids 1 to 56. Row 1, column 0 gives 1*7+0+1 =
            // 8, stored as "08".
            for (int i = 0; i < 8; ++i)
            {
                List<LogoEntryVM.Parameters> entries = new List<LogoEntryVM.Parameters>();
                for (int j = 0; j < 7; ++j)
                {
                    int id = i * 7 + j + 1;

                    entries.Add(new LogoEntryVM.Parameters
                    {
                        key = AllianceService.LogoCrestKey,
                        valueId = string.Format("{0:D2}", id)
                    });
                }

                rows.Add(new LogoRowVM.Parameters
                {
                    logoEntries = entries.ToArray()
                });
            }
            crestRows = rows.ToArray();
        }
        #endregion


        #region property setter and getter

        public string gem
        {
            get { return _gem; }
            set { SetProperty(ref _gem, value, () => gem); }
        }

        public string logoBase
        {
            get { return _logoBase; }
            set { SetProperty(ref _logoBase, value, () => logoBase); }
        }
        public string logoCrest
        {
            get { return _logoCrest; }
            set { SetProperty(ref _logoCrest, value, () => logoCrest); }
        }
        public bool paid
        {
            get { return _paid; }
            set { SetProperty(ref _paid, value, () => paid); }
        }
        public LogoRowVM.Parameters[] baseRows
        {
            get { return _baseRows; }
            set { SetProperty(ref _baseRows, value, () => baseRows); }
        }
        public LogoRowVM.Parameters[] crestRows
        {
            get { return _crestRows; }
            set { SetProperty(ref _crestRows, value, () => crestRows); }
        }
        #endregion


        public override void Dispose()
        {
            LogoEntryVM.onLogoChanged -= UpdateLogo;
            base.Dispose();
        }

        #region Action

        /// <summary>
        /// Reads GetLogo rather than the confirmed values, so the preview follows each new pick; it
        /// runs whenever onLogoChanged fires.
        /// </summary>
        void UpdateLogo()
        {
            logoBase = AllianceService.GetLogo(AllianceService.LogoBaseKey);
            logoCrest = AllianceService.GetLogo(AllianceService.LogoCrestKey);
        }

        public void Logo()
        {

        }

        public void Random()
        {
            // Next(1, 50) excludes its upper bound, so each key gets an id from 1 to 49, e.g. 7 is
            // stored as "07". The change notice then makes UpdateLogo show both.
            System.Random random = new System.Random();
            AllianceService.StoreLogo(AllianceService.LogoBaseKey, string.Format("{0:D2}", random.Next(1, 50)));
            AllianceService.StoreLogo(AllianceService.LogoCrestKey, string.Format("{0:D2}", random.Next(1, 50)));
            LogoEntryVM.NotifyLogoChange();
        }

        /// <summary>
        /// In paid mode the picks are confirmed and their indices sent to the server, and the panel
        /// closes only when the callback reports success. In free mode nothing is sent: the picks
        /// are confirmed, the static onLogoConfirmed subscribers are told, and the panel closes at
        /// once. The server call takes the crest index before the base index.
        /// </summary>
        public void Confirm()
        {
            if (paid)
            {
                AllianceService.ConfirmLogoBase();
                AllianceService.ConfirmLogoCrest();
                string indexBase = AllianceService.GetLogoIndex(AllianceService.LogoBaseKey);
                string indexCrest = AllianceService.GetLogoIndex(AllianceService.LogoCrestKey);
                AllianceService.UpdateLogo(indexCrest, indexBase, UpdateLogoCallback);
            }
            else
            {
                AllianceService.ConfirmLogoBase();
                AllianceService.ConfirmLogoCrest();
                if (onLogoConfirmed != null)
                {
                    onLogoConfirmed();
                }
                Close();
            }
        }

        private void UpdateLogoCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
                return;
            }

            Close();
        }
        #endregion

        public static SelectAllianceLogoVM Create(bool kPaid)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters
            {
                paid = kPaid
            };
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<SelectAllianceLogoVM>(vmBundle);
        }

        /// <summary>
        /// Static, so its subscribers outlive any one panel; it is raised only by the free path of
        /// Confirm.
        /// </summary>
        public static Action onLogoConfirmed;

        public void UpdateContent(Parameters parameters)
        {
            paid = parameters.paid;
            if (!paid)
            {
                gem = "free";
            }
            else
            {
                // The cost comes from the game config entry with id "1".
                CfgGame cfgGame = RepositoryDao<CfgGame>.Get("1");
                gem = string.Format("{0:N0}", cfgGame.allianceEditCost);
            }
        }
    }
}
