/*
 * Drives a test screen whose buttons each trigger an import or delete action on a DataImportVM,
 * with an optional label that mirrors the view model's status. The view does no work itself: every
 * button is wired once in Start to a view-model method, and the view model is reached through a
 * typed wrapper over the base class's untyped viewModel. Start must run after the view model has
 * been assigned, because each Bind call reads viewModel right away to fetch the method it binds.
 */
using UnityEngine;
using System.Linq.Expressions;
using ViewModel;

namespace View
{
    /// <summary>
    /// The attribute ties this view class to the path string it carries.
    /// </summary>
    [View("05_Prefabs/UI/Test/Data Import")]
    public class DataImportView : UIView
    {
        /// <summary>
        /// Optional in the prefab: Start binds it only when the Inspector reference is set, so the
        /// screen still works without a status display.
        /// </summary>
        [SerializeField] private UILabel lblStatus;
        /// <summary>
        /// Wired to DeleteConfigDataVersion and, unlike the other buttons, has no matching import
        /// button next to it.
        /// </summary>
        [SerializeField] private UIButton btnDeleteConfigDataVersion;
        /// <summary>
        /// Buttons come in Import/Delete pairs named after the record kind they act on, and
        /// SerializeField lets these private references be assigned in the Unity editor. When a new
        /// pair is added, it needs both a field here and a Bind line in Start, or the button does
        /// nothing when clicked.
        /// </summary>
        [SerializeField] private UIButton btnImportCfgLevel;
        [SerializeField] private UIButton btnDeleteCfgLevel;
        [SerializeField] private UIButton btnImportCfgMonster;
        [SerializeField] private UIButton btnDeleteCfgMonster;
        [SerializeField] private UIButton btnImportCfgDmgAction;
        [SerializeField] private UIButton btnDeleteCfgDmgAction;
        [SerializeField] private UIButton btnImportCfgAddBuffAction;
        [SerializeField] private UIButton btnDeleteCfgAddBuffAction;
        [SerializeField] private UIButton btnImportCfgRmBuffAction;
        [SerializeField] private UIButton btnDeleteCfgRmBuffAction;
        [SerializeField] private UIButton btnImportCfgBuff;
        [SerializeField] private UIButton btnDeleteCfgBuff;
        [SerializeField] private UIButton btnImportCfgHealAction;
        [SerializeField] private UIButton btnDeleteCfgHealAction;
        [SerializeField] private UIButton btnImportCfgShieldAction;
        [SerializeField] private UIButton btnDeleteCfgShieldAction;
        [SerializeField] private UIButton btnImportCfgSkill;
        [SerializeField] private UIButton btnDeleteCfgSkill;
        [SerializeField] private UIButton btnImportCfgCurve;
        [SerializeField] private UIButton btnDeleteCfgCurve;
        [SerializeField] private UIButton btnImportCfgHero;
        [SerializeField] private UIButton btnDeleteCfgHero;
        [SerializeField] private UIButton btnImportCfgGame;
        [SerializeField] private UIButton btnDeleteCfgGame;
        [SerializeField] private UIButton btnImportCfgItem;
        [SerializeField] private UIButton btnDeleteCfgItem;
        [SerializeField] private UIButton btnImportCfgEquipment;
        [SerializeField] private UIButton btnDeleteCfgEquipment;
        [SerializeField] private UIButton btnImportCfgConsumable;
        [SerializeField] private UIButton btnDeleteCfgConsumable;
        [SerializeField] private UIButton btnImportCfgRecipe;
        [SerializeField] private UIButton btnDeleteCfgRecipe;
        [SerializeField] private UIButton btnImportCfgSalvageRecipe;
        [SerializeField] private UIButton btnDeleteCfgSalvageRecipe;
        [SerializeField] private UIButton btnImportCfgAi;
        [SerializeField] private UIButton btnDeleteCfgAi;
        [SerializeField] private UIButton btnImportCfgChatPreset;
        [SerializeField] private UIButton btnDeleteCfgChatPreset;
        [SerializeField] private UIButton btnImportCfgCorrelation;
        [SerializeField] private UIButton btnDeleteCfgCorrelation;
        [SerializeField] private UIButton btnImportUsrHero;
        [SerializeField] private UIButton btnDeleteUsrHero;
        [SerializeField] private UIButton btnImportUsrMonster;
        [SerializeField] private UIButton btnDeleteUsrMonster;
        [SerializeField] private UIButton btnImportCfgStage;
        [SerializeField] private UIButton btnDeleteCfgStage;
        [SerializeField] private UIButton btnImportUsrEquipment;
        [SerializeField] private UIButton btnDeleteUsrEquipment;
        [SerializeField] private UIButton btnImportCfgRewardBundle;
        [SerializeField] private UIButton btnDeleteCfgRewardBundle;
        [SerializeField] private UIButton btnImportCfgClassTitle;
        [SerializeField] private UIButton btnDeleteCfgClassTitle;
        [SerializeField] private UIButton btnImportCfgAchievement;
        [SerializeField] private UIButton btnDeleteCfgAchievement;
        [SerializeField] private UIButton btnImportCfgBuilding; 
        [SerializeField] private UIButton btnDeleteCfgBuilding; 
        [SerializeField] private UIButton btnImportCfgMine; 
        [SerializeField] private UIButton btnDeleteCfgMine; 
        [SerializeField] private UIButton btnImportCfgFactory; 
        [SerializeField] private UIButton btnDeleteCfgFactory; 
        [SerializeField] private UIButton btnImportCfgStorage; 
        [SerializeField] private UIButton btnDeleteCfgStorage; 
        [SerializeField] private UIButton btnImportCfgShipyard; 
        [SerializeField] private UIButton btnDeleteCfgShipyard; 
        /// <summary>
        /// Typed view over the base class's untyped view model. The getter uses an explicit cast,
        /// so it throws InvalidCastException if a view model of any other type was assigned; the
        /// setter stores into the base without checking.
        /// </summary>
        public DataImportVM viewModel
        {
            get { return (DataImportVM) base.viewModel; }
            set { base.viewModel = value; }
        }

        /// <summary>
        /// Runs the base setup first and then binds each control to the view model. Every Bind line
        /// reads viewModel, so a null view model at this point makes Start fail on the first button
        /// binding.
        /// </summary>
        protected override void Start()
        {
            // Must stay first so the base class finishes its own setup before this view adds
            // bindings on top of it.
            base.Start();

            // Unity's bool conversion on lblStatus is false for a missing or destroyed object,
            // which makes the binding skippable. The lambda picks the view model's status member
            // for the label to show.
            if (lblStatus) Bind(lblStatus, viewModel, vm => vm.status);
            // Each button is bound to a method group on the view model, so a click invokes that
            // method on the instance that was current when Start ran.
            Bind(btnDeleteConfigDataVersion, viewModel.DeleteConfigDataVersion);
            // From here the pairs follow the field order, import first and then delete for the
            // same record kind.
            Bind(btnImportCfgLevel, viewModel.ImportCfgLevel);
            Bind(btnDeleteCfgLevel, viewModel.DeleteCfgLevel);
            Bind(btnImportCfgMonster, viewModel.ImportCfgMonster);
            Bind(btnDeleteCfgMonster, viewModel.DeleteCfgMonster);
            Bind(btnImportCfgDmgAction, viewModel.ImportCfgDmgAction);
            Bind(btnDeleteCfgDmgAction, viewModel.DeleteCfgDmgAction);
            Bind(btnImportCfgAddBuffAction, viewModel.ImportCfgAddBuffAction);
            Bind(btnDeleteCfgAddBuffAction, viewModel.DeleteCfgAddBuffAction);
            Bind(btnImportCfgRmBuffAction, viewModel.ImportCfgRmBuffAction);
            Bind(btnDeleteCfgRmBuffAction, viewModel.DeleteCfgRmBuffAction);
            Bind(btnImportCfgBuff, viewModel.ImportCfgBuff);
            Bind(btnDeleteCfgBuff, viewModel.DeleteCfgBuff);
            Bind(btnImportCfgHealAction, viewModel.ImportCfgHealAction);
            Bind(btnDeleteCfgHealAction, viewModel.DeleteCfgHealAction);
            Bind(btnImportCfgShieldAction, viewModel.ImportCfgShieldAction);
            Bind(btnDeleteCfgShieldAction, viewModel.DeleteCfgShieldAction);
            Bind(btnImportCfgSkill, viewModel.ImportCfgSkill);
            Bind(btnDeleteCfgSkill, viewModel.DeleteCfgSkill);
            Bind(btnImportCfgCurve, viewModel.ImportCfgCurve);
            Bind(btnDeleteCfgCurve, viewModel.DeleteCfgCurve);
            Bind(btnImportCfgHero, viewModel.ImportCfgHero);
            Bind(btnDeleteCfgHero, viewModel.DeleteCfgHero);
            Bind(btnImportCfgGame, viewModel.ImportCfgGame);
            Bind(btnDeleteCfgGame, viewModel.DeleteCfgGame);
            Bind(btnImportCfgItem, viewModel.ImportCfgItem);
            Bind(btnDeleteCfgItem, viewModel.DeleteCfgItem);
            Bind(btnImportCfgEquipment, viewModel.ImportCfgEquipment);
            Bind(btnDeleteCfgEquipment, viewModel.DeleteCfgEquipment);
            Bind(btnImportCfgRecipe, viewModel.ImportCfgRecipe);
            Bind(btnDeleteCfgRecipe, viewModel.DeleteCfgRecipe);
            Bind(btnImportCfgSalvageRecipe, viewModel.ImportCfgSalvageRecipe);
            Bind(btnDeleteCfgSalvageRecipe, viewModel.DeleteCfgSalvageRecipe);
            Bind(btnImportCfgAi, viewModel.ImportCfgAi);
            Bind(btnDeleteCfgAi, viewModel.DeleteCfgAi);
            Bind(btnImportCfgChatPreset, viewModel.ImportCfgChatPreset);
            Bind(btnDeleteCfgChatPreset, viewModel.DeleteCfgChatPreset);
            Bind(btnImportCfgCorrelation, viewModel.ImportCfgCorrelation);
            Bind(btnDeleteCfgCorrelation, viewModel.DeleteCfgCorrelation);
            Bind(btnImportUsrHero, viewModel.ImportUsrHero);
            Bind(btnDeleteUsrHero, viewModel.DeleteUsrHero);
            Bind(btnImportCfgStage, viewModel.ImportCfgStage);
            Bind(btnDeleteCfgStage, viewModel.DeleteCfgStage);
            Bind(btnImportUsrEquipment, viewModel.ImportUsrEquipment);
            Bind(btnDeleteUsrEquipment, viewModel.DeleteUsrEquipment);
            Bind(btnImportCfgRewardBundle, viewModel.ImportCfgRewardBundle);
            Bind(btnDeleteCfgRewardBundle, viewModel.DeleteCfgRewardBundle);
            Bind(btnImportCfgClassTitle, viewModel.ImportCfgClassTitle);
            Bind(btnDeleteCfgClassTitle, viewModel.DeleteCfgClassTitle);
            Bind(btnImportCfgAchievement, viewModel.ImportCfgAchievement);
            Bind(btnDeleteCfgAchievement, viewModel.DeleteCfgAchievement);
        }
    }
}
