/*
 * Sets the item detail panel's title sprite name from the panel type it was opened with, and owns
 * three info box view models. The constructor applies the optional Parameters first, then creates
 * the boxes. Dispose closes the boxes before the base cleanup.
 */
using View;

namespace ViewModel
{
    /// <summary>
    /// Item detail with its three info boxes (stats, level, skill). The title sprite follows the
    /// panel it was opened from, as the equipment area's title bar does.
    /// </summary>
    [ViewModel(typeof(PanelEquipmentInfoView))]
    public class PanelEquipmentInfoVM : BaseVM
    {
        public enum PanelType
        {
            None = 0,
            Equipment = 1,
            Sales = 2,
            Materials = 3,
            Strengthening = 4,
            Evolve = 5,
        }

        public class Parameters
        {
            public PanelType panelType;
        }

        /// <summary>
        /// Kept when no parameters are given.
        /// </summary>
        private string _title = "item";

        public EquipmentInfoBox1VM box1VM;
        public EquipmentInfoBox2VM box2VM;
        public EquipmentInfoBox3VM box3VM;

        public PanelEquipmentInfoVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            box1VM = CreateViewModel<EquipmentInfoBox1VM>();
            box2VM = CreateViewModel<EquipmentInfoBox2VM>();
            box3VM = CreateViewModel<EquipmentInfoBox3VM>();
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public override void Dispose()
        {
            // The boxes are created by this view model, so it closes them here; any box that is
            // null is skipped.
            if (box1VM != null) box1VM.Close();
            if (box2VM != null) box2VM.Close();
            if (box3VM != null) box3VM.Close();
            base.Dispose();
        }

        public void UpdateContent(Parameters parameters)
        {
            switch (parameters.panelType)
            {
                case PanelType.Sales:
                    title = "sell";
                    break;
                case PanelType.Evolve:
                    title = "evolve";
                    break;
                case PanelType.Strengthening:
                    title = "strengthening";
                    break;
                case PanelType.Materials:
                    title = "materials";
                    break;
                // None and Equipment both end up here and get "item".
                default:
                    title = "item";
                    break;
            }
        }
    }
}
