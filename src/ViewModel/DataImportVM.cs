/*
 * Drives a debug page that pushes game data classes to the server or removes them. Every public
 * method names one Document class and goes through Import or Delete. These write the step into
 * status and start the DataImportService call, and Callback then appends the outcome. Deleting
 * ConfigDataVersion has its own service call but uses the same status flow.
 */
using Model;
using Model.Battle;
using Model.Character;
using Model.Game;
using Model.Item;
using Model.Multiplayer;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Debug screen for the game data: each Import button uploads the class's text file from
    /// GameConfigData through DataImportService, each Delete button clears that class on the
    /// server. status shows the last step and its result.
    /// </summary>
    [ViewModel(typeof(DataImportView))]
    public class DataImportVM : BaseVM
    {
        /// <summary>
        /// Holds one step line at a time, a step name followed by its result, replaced by every new
        /// step.
        /// </summary>
        private string _status = string.Empty;

        public DataImportVM(VMBundle parameterBundle = null) : base(null)
        {
        }

        public string status
        {
            get { return _status; }
            set { SetProperty(ref _status, value, () => status); }
        }

        public void DeleteConfigDataVersion()
        {
            // The step name is written before the call so that Callback has text to append to.
            status = "Delete ConfigDataVersion";
            DataImportService.instance.DeleteConfigDataVersion(Callback);
        }

        /// <summary>
        /// Each pair below differs only in the Document class it names; supporting a new class
        /// takes one pair that calls Import and Delete with it.
        /// </summary>
        public void ImportCfgLevel()
        {
            Import<CfgLevel>();
        }

        public void DeleteCfgLevel()
        {
            Delete<CfgLevel>();
        }

        public void ImportCfgMonster()
        {
            Import<CfgMonster>();
        }

        public void DeleteCfgMonster()
        {
            Delete<CfgMonster>();
        }

        public void ImportCfgDmgAction()
        {
            Import<CfgDmgAction>();
        }

        public void DeleteCfgDmgAction()
        {
            Delete<CfgDmgAction>();
        }

        public void ImportCfgAddBuffAction()
        {
            Import<CfgAddBuffAction>();
        }

        public void DeleteCfgAddBuffAction()
        {
            Delete<CfgAddBuffAction>();
        }

        public void ImportCfgRmBuffAction()
        {
            Import<CfgRmBuffAction>();
        }

        public void DeleteCfgRmBuffAction()
        {
            Delete<CfgRmBuffAction>();
        }

        public void ImportCfgBuff()
        {
            Import<CfgBuff>();
        }

        public void DeleteCfgBuff()
        {
            Delete<CfgBuff>();
        }

        public void ImportCfgHealAction()
        {
            Import<CfgHealAction>();
        }

        public void DeleteCfgHealAction()
        {
            Delete<CfgHealAction>();
        }

        public void ImportCfgShieldAction()
        {
            Import<CfgShieldAction>();
        }

        public void DeleteCfgShieldAction()
        {
            Delete<CfgShieldAction>();
        }

        public void ImportCfgSkill()
        {
            Import<CfgSkill>();
        }

        public void DeleteCfgSkill()
        {
            Delete<CfgSkill>();
        }

        public void ImportCfgCurve()
        {
            Import<CfgCurve>();
        }

        public void DeleteCfgCurve()
        {
            Delete<CfgCurve>();
        }

        // Hero data is kept as CfgShip in this model.
        public void ImportCfgHero()
        {
            Import<CfgShip>();
        }

        public void DeleteCfgHero()
        {
            Delete<CfgShip>();
        }

        public void ImportCfgGame()
        {
            Import<CfgGame>();
        }

        public void DeleteCfgGame()
        {
            Delete<CfgGame>();
        }

        // Item data is kept as CfgThing in this model.
        public void ImportCfgItem()
        {
            Import<CfgThing>();
        }

        public void DeleteCfgItem()
        {
            Delete<CfgThing>();
        }

        public void ImportCfgEquipment()
        {
            Import<CfgEquipment>();
        }

        public void DeleteCfgEquipment()
        {
            Delete<CfgEquipment>();
        }

        public void ImportCfgRecipe()
        {
            Import<CfgRecipe>();
        }

        public void DeleteCfgRecipe()
        {
            Delete<CfgRecipe>();
        }

        public void ImportCfgSalvageRecipe()
        {
            Import<CfgSalvageRecipe>();
        }

        public void DeleteCfgSalvageRecipe()
        {
            Delete<CfgSalvageRecipe>();
        }

        public void ImportCfgAi()
        {
            Import<CfgAi>();
        }

        public void DeleteCfgAi()
        {
            Delete<CfgAi>();
        }

        public void ImportCfgChatPreset()
        {
            Import<CfgChatPreset>();
        }

        public void DeleteCfgChatPreset()
        {
            Delete<CfgChatPreset>();
        }

        public void ImportCfgCorrelation()
        {
            Import<CfgCorrelation>();
        }

        public void DeleteCfgCorrelation()
        {
            Delete<CfgCorrelation>();
        }

        // Hero data is kept as UsrShip in this model.
        public void ImportUsrHero()
        {
            Import<UsrShip>();
        }

        public void DeleteUsrHero()
        {
            Delete<UsrShip>();
        }

        public void ImportCfgStage()
        {
            Import<CfgStage>();
        }

        public void DeleteCfgStage()
        {
            Delete<CfgStage>();
        }

        public void ImportUsrEquipment()
        {
            Import<UsrEquipment>();
        }

        public void DeleteUsrEquipment()
        {
            Delete<UsrEquipment>();
        }

        public void ImportCfgRewardBundle()
        {
            Import<CfgRewardBundle>();
        }

        public void DeleteCfgRewardBundle()
        {
            Delete<CfgRewardBundle>();
        }

        public void ImportCfgClassTitle()
        {
            Import<CfgClassTitle>();
        }

        public void DeleteCfgClassTitle()
        {
            Delete<CfgClassTitle>();
        }

        public void ImportCfgAchievement()
        {
            Import<CfgAchievement>();
        }

        public void DeleteCfgAchievement()
        {
            Delete<CfgAchievement>();
        }

        /// <summary>
        /// Only Document classes can be sent. The class name alone labels the step, so
        /// ImportCfgHero shows as "Import CfgShip".
        /// </summary>
        private void Import<T>() where T : Document
        {
            status = "Import " + typeof(T).Name;
            DataImportService.instance.ImportData<T>(Callback);
        }

        /// <summary>
        /// Mirrors Import: label the step, then ask the service to remove the class's data, with
        /// the same Callback.
        /// </summary>
        private void Delete<T>() where T : Document
        {
            status = "Delete " + typeof(T).Name;
            DataImportService.instance.DeleteData<T>(Callback);
        }

        private void Callback(bool pStatus)
        {
            // Appends to whatever status holds when the reply arrives. Success gives, for example,
            // "Import CfgLevel...OK"; failure puts the connector's error text after the dots
            // instead.
            status = string.Format("{0}...{1}", status, pStatus ? "OK" : Connector.Instance.error);
        }
    }
}
