/*
 * Builds one reward row: a formatted rank, plus parallel arrays of attribute icons and labelled
 * values looked up from a reward config by id. UpdateContent resolves the id through MapService
 * and sizes both arrays to the config's entry count. It then fills them position by position from
 * FarmService helpers, so icons[i] and values[i] describe the same attribute.
 */
using Model;
using Model.Game;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.RewardEntryView))]
    public class RewardEntryVM : BaseVM
    {

        #region Properties

        #endregion



        #region Private Properties

        string[] _values;
        string[] _icons;

        CfgRewardVal cfgRewardVal;

        #endregion



        #region Constructors

        public RewardEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if(parameterBundle != null) {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        #endregion
        #region observable properties

        public string rank
        {
            get
            {
                return _rank;
            }
            set
            {
                SetProperty(ref _rank, value, () => rank);
            }
        }

        private string _rank = "rank";

        public string[] values
        {
            get
            {
                return _values;
            }
            set
            {
                SetProperty(ref _values, value, () => values);
            }
        }

        public string[] icons
        {
            get
            {
                return _icons;
            }
            set
            {
                SetProperty(ref _icons, value, () => icons);
            }
        }

        #endregion

        /// <summary>
        /// Parameters are left at their defaults here, so the row shows rank 0 and leaves values
        /// and icons unset until UpdateContent is called again.
        /// </summary>
        public static RewardEntryVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters
            {
            };
            bundle.Write(parameters);
            var viewModel = CreateViewModel<RewardEntryVM>(bundle);
            return viewModel;
        }

        /// <summary>
        /// The rank is shown as given, with no +1 offset. When cfgRewardValId is null or does not
        /// resolve through MapService, only the rank is set.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            rank = string.Format("{0:N0}", parameters.rank);
            cfgRewardVal = parameters.cfgRewardValId != null ? Service.MapService.GetCfgRewardVal(parameters.cfgRewardValId) : null;
            if(cfgRewardVal == null) {
                return;
            }
            // Both setters fire while the arrays still hold nulls; the elements are filled in
            // place afterwards.
            values = new string[cfgRewardVal.vals.Count];
            icons = new string[cfgRewardVal.vals.Count];
            int i = 0;
            foreach(var valEntry in cfgRewardVal.vals) {
                VarType v = valEntry.Key;
                icons[i] = Service.FarmService.GetAttributeIcon(v);
                // Each label is the attribute name, a space, then the colored value text from
                // FormatAttributeColored.
                values[i] = string.Format("{0} {1}", Service.FarmService.GetAttributeName(v), Service.FarmService.FormatAttributeColored(v, valEntry.Value));
                i += 1;
                // Stops once every slot is filled, so the loop cannot write past arrays sized from
                // vals.Count.
                if(i >= values.Length) {
                    break;
                }
            }
            // Filling array elements does not go through the setter, so the change to values is
            // raised again here for bound views.
            OnPropertyChanged(() => values);
        }

        public class Parameters
        {
            public string cfgRewardValId;
            public int rank;
        }
    }
}
