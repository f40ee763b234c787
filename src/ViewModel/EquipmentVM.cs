/*
 * Coordinates the equipment screen: one shared title top bar plus one content panel at a time,
 * each held as a child view model field. Equip, Sell, Evolve and ClassAndSkill each hide the tab,
 * close the friend and main-top instances, create or retitle the top bar, and, if their panel is
 * not already open, ask ClearVM to close the current panel before a Create callback builds the new
 * one. The item and sales panels are wired to goBackToHome, which closes the panel and the top bar
 * and then shows the main top panel. Static helpers reach the live screen through the instance
 * property.
 */
using System;

using Model;
using Model.Item;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(EquipmentView))]
    public class EquipmentVM : BaseVM
    {
        #region private properties
        /// <summary>
        /// Child view models owned by this screen; a non-null field counts as an open panel, and
        /// isActive reads the fields that way.
        /// </summary>
        private PanelTitleTopBarVM topBarVM;
        private PanelEquipmentVM equipmentVM;
        private PanelEquipStrengtheningVM strengtheningVM;
        private PanelEquipmentSalesVM salesVM;
        private PanelEquipEvolveVM evolveVM;
        private PanelClassAndSkillVM classAndSkillVM;
        #endregion
        #region Public Properties
        private bool _show = false;
        private bool _isActive = false;
        #endregion
        #region Properties
        public bool show
        {
            set
            {
                SetProperty(ref _show, value, () => show);
            }

            get
            {
                return _show;
            }
        }

        /// <summary>
        /// Recomputed on every read: true when the top bar or any panel field is non-null, for
        /// example after Sell() has set topBarVM and salesVM; _isActive is overwritten each time
        /// and keeps no state between reads.
        /// </summary>
        public bool isActive
        {
            get
            {
                _isActive = (topBarVM != null)
                    || (equipmentVM != null)
                    || (strengtheningVM != null)
                    || (salesVM != null)
                    || (evolveVM != null)
                    || (classAndSkillVM != null);

                return _isActive;
            }
        }
        #endregion


        #region instances
        /// <summary>
        /// Returns an EquipmentVM that VMManager reports as not closed; if there is none, it
        /// creates one, so merely reading this property can construct a view model. Every access
        /// repeats the lookup.
        /// </summary>
        public static EquipmentVM instance
        {
            get
            {
                var instance = VMManager.ResolveSingle<EquipmentVM>(e => { return !e.closed; });
                if (instance != null)
                    return instance;

                return BaseVM.CreateViewModel<EquipmentVM>();
            }
        }
        #endregion

        #region Public methods
        private void DefaultCallback(bool pStatus)
        {
            Debug.LogWarning("DefaultCallback");
        }
        #region Equip
        /// <summary>
        /// Order matters: the tab is hidden and other instances are closed first, then the top bar
        /// is made or retitled, and only then is the panel swapped, so the top bar lasts across
        /// panel changes.
        /// </summary>
        public void Equip()
        {
            Debug.Log("Equip Clicked");

            HideTab();

            CloseOtherInstances();
            CreateBackgound("item");

            // An item panel that is already open is kept as it is, with no close and no rebuild.
            if (equipmentVM != null)
                return;

            // ClearVM runs CreateEquipVM after closing the current panel, or right away when none
            // is open.
            Action callback = CreateEquipVM;
            ClearVM(callback);

        }

        private void CreateEquipVM()
        {
            // Subscribing goBackToHome lets the panel close the whole screen through
            // OnGoBackToHome.
            this.equipmentVM = BaseVM.CreateViewModel<PanelEquipmentVM>();
            this.equipmentVM.goBackToHome += OnGoBackToHome;
        }
        #endregion

        public void Pet()
        {
        }

        #region Sell
        /// <summary>
        /// Same sequence as Equip, with the sales panel and the "sell" title.
        /// </summary>
        public void Sell()
        {
            Debug.Log("Sell Clicked");

            HideTab();

            CloseOtherInstances();

            CreateBackgound("sell");

            if (salesVM != null)
                return;

            Action callback = CreateSellVM;

            ClearVM(callback);
        }

        private void CreateSellVM()
        {
            this.salesVM = BaseVM.CreateViewModel<PanelEquipmentSalesVM>();
            this.salesVM.goBackToHome += OnGoBackToHome;
        }
        #endregion

        #region Strengthening
        public void Strengthening()
        {
            Debug.Log("Strengthening Clicked");
        }
        #endregion

        #region Evolve
        public void Evolve()
        {
            Debug.Log("Evolve Clicked");

            HideTab();

            CloseOtherInstances();

            CreateBackgound("evolve");

            if (evolveVM != null)
                return;

            Action callback = CreateEvolveVM;

            ClearVM(callback);
        }

        private void CreateEvolveVM()
        {
        }
        #endregion

        #region ClassAndSkill

        public void ClassAndSkill()
        {
            Debug.Log("Evolve Clicked");

            HideTab();

            CloseOtherInstances();

            CreateBackgound("class");

            if (classAndSkillVM != null)
                return;

            Action callback = CreateClassAndSkill;

            ClearVM(callback);
        }

        private void CreateClassAndSkill()
        {
        }

        #endregion

        /// <summary>
        /// For the item, strengthening, sales and evolve panels, it closes the panel, clears its
        /// field, then runs the callback. With no panel open, the callback runs right away.
        /// </summary>
        private void ClearVM(Action _callback = null)
        {
            // The else-if chain closes at most one panel per call, checked in this order.
            if (this.equipmentVM != null)
            {
                this.equipmentVM.Close();
                // The field is nulled before the callback runs, so isActive and later checks no
                // longer count the closed panel.
                this.equipmentVM = null;

                if (_callback != null)
                    _callback();
            }
            else if (this.strengtheningVM != null)
            {
                this.strengtheningVM.Close();
                this.strengtheningVM = null;

                if (_callback != null)
                    _callback();
            }
            else if (this.salesVM != null)
            {
                this.salesVM.Close();
                this.salesVM = null;

                if (_callback != null)
                    _callback();
            }
            else if (this.evolveVM != null)
            {
                this.evolveVM.Close();
                this.evolveVM = null;

                if (_callback != null)
                    _callback();
            }
            else if (this.classAndSkillVM != null)
            {
            }
            else
            {
                if (_callback != null)
                    _callback();
            }
        }

        /// <summary>
        /// Only the first call builds a top bar; later calls just change its title, so one bar is
        /// shared across tab switches until OnCloseSystem closes it.
        /// </summary>
        private void CreateBackgound(string _title)
        {
            if (this.topBarVM != null)
            {
                topBarVM.ChangeTitle(_title);

                return;
            }

            var topParam = new PanelTitleTopBarVM.Parameters()
            {
                title = _title
            };

            var pVMBundle = new VMBundle();

            pVMBundle.Write<PanelTitleTopBarVM.Parameters>(topParam);

            this.topBarVM = BaseVM.CreateViewModel<PanelTitleTopBarVM>(pVMBundle);

            // The lambda captures this instance, so the bar's back action reaches this
            // EquipmentVM's GoBack.
            this.topBarVM.onGoBack += () => GoBack();
        }

        private void GoBack()
        {
            if (equipmentVM != null)
            {
            }

            if (strengtheningVM != null)
            {
            }


            if (salesVM != null)
            {
            }

            if (evolveVM != null)
            {
            }
            
            if (classAndSkillVM != null)
            {
            }
        }

        /// <summary>
        /// Order: OnCloseSystem closes the panel and the top bar, its callback shows the main top
        /// panel, and AppVM.GarbageCollect runs after that.
        /// </summary>
        private void OnGoBackToHome()
        {
            Debug.Log("OnGoBackToHome");

            Action callback = () =>
            {
                PanelMainTopVM.ShowInstance();
            };

            OnCloseSystem(callback);

            AppVM.GarbageCollect();
        }

        /// <summary>
        /// Wraps the caller's callback so that the top bar is closed and nulled only after ClearVM
        /// has closed the current panel; topBarVM must be non-null when the wrapper runs, or Close
        /// throws.
        /// </summary>
        private void OnCloseSystem(Action _callback)
        {
            Action anonymousCallback = () =>
            {
                topBarVM.Close();
                topBarVM = null;

                if (_callback != null)
                    _callback();
            };

            ClearVM(anonymousCallback);
        }

        private void CloseOtherInstances()
        {
            FriendVM.CloseInstance();
            PanelMainTopVM.CloseInstance();
        }
        #endregion Public methods

        #region Public methods
        /// <summary>
        /// Goes through instance, so when no EquipmentVM is open a new one is created and, with no
        /// panels or top bar, reports false.
        /// </summary>
        public static bool IsActive()
        {
            return EquipmentVM.instance.isActive;
        }

        /// <summary>
        /// Resolves or creates the instance, then closes its current panel and top bar before
        /// running _callback.
        /// </summary>
        public static void CloseSystem(Action _callback)
        {
            EquipmentVM.instance.OnCloseSystem(_callback);
        }

        public static void ShowTab()
        {
            if (EquipmentVM.instance != null)
                EquipmentVM.instance.show = true;
        }

        public static void HideTab()
        {
            if (EquipmentVM.instance != null)
                EquipmentVM.instance.show = false;
        }

        /// <summary>
        /// Packs the flag into a Parameters object inside a new VMBundle, the same way
        /// CreateBackgound passes the title, and returns the created panel.
        /// </summary>
        public static PanelMaterialSelectionVM CreatePanelMaterialSelectionVM(bool _isSkillEquipment)
        {
            var pVMBundle = new VMBundle();

            var parameters = new PanelMaterialSelectionVM.Parameters();

            parameters.isSkillEquipment = _isSkillEquipment;

            pVMBundle.Write<PanelMaterialSelectionVM.Parameters>(parameters);

            return BaseVM.CreateViewModel<PanelMaterialSelectionVM>(pVMBundle);
        }

        /// <summary>
        /// Passes the skill flag, selected item id, panel type and item type through the bundle;
        /// the panel is returned and not stored on this class, so ClearVM and isActive never see
        /// it.
        /// </summary>
        public static PanelEquipmentSelectVM CreatePanelEquipmentSelectVM(bool _isSkillEquipment, string _selectedItemId, PanelEquipmentSelectVM.PanelType _panelType, Model.ItemType _itemType)
        {
            var pVMBundle = new VMBundle();

            var parameters = new PanelEquipmentSelectVM.Parameters();

            parameters.isSkillEquipment = _isSkillEquipment;
            parameters.selectedItemId = _selectedItemId;
            parameters.panelType = _panelType;
            parameters.selectItemType = _itemType;

            pVMBundle.Write<PanelEquipmentSelectVM.Parameters>(parameters);

            return BaseVM.CreateViewModel<PanelEquipmentSelectVM>(pVMBundle);
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Starts with no panels and no top bar, so isActive is false until a tab method runs.
        /// </summary>
        public EquipmentVM(VMBundle parameterBundle = null) : base()
        {
        }

        #endregion Constructor


        #region public types/enums/struct/class

        public class Parameters
        {
        }


        #endregion
    }
}
