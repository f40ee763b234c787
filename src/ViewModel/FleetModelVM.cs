/*
 * View model for a single ship model that sits on a fleet map side or is being dragged there from
 * the choice list. The constructor applies Parameters, loads the UsrShip, decides canMove, loads
 * the prefab from Resources and creates a UiFleetModelVM with a class icon and a stack label.
 * Dragging from the list (side None) takes stack from the account's troop or battleship allowance,
 * removes it from PanelFleetChoiceVM and creates a new dragged model. Close refunds that allowance
 * and returns the item. PlayerPrefs entries built from a mode prefix, fleet type, side and key are
 * checked by AssignKeyIfEmpty and deleted by ResetSide.
 */
using System;
using System.Linq;
using Model;
using Model.Item;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
   [ViewModel(typeof(FleetModelView))]
   public class FleetModelVM : BaseVM
   {
      private string _key = string.Empty;
      /// <summary>
      /// Default id that the constructor looks up when no bundle is given.
      /// </summary>
      private string _usrShipId = "userheroId";
      private string _level = string.Empty;
      private Vector3 _pos = Vector3.zero;
      private PanelFleetMapVM.Side _side;
      private bool _dragDropStart;
      private int _stack = 0;
      private int _star = 0;
      private string _icon = string.Empty;
      private FleetModelVM.Parameters _parameters;
      private string _prefabName = string.Empty;
      private UnityEngine.Object _prefab;
      private UsrShip _usrShip;
      private Formation _formation;
      private FleetType _fleetType;
      private string _cfgStageId = string.Empty;
      private bool _canMove = true;

      /// <summary>
      /// Mode selects the PlayerPrefs prefix in ModeStr. It also switches the stack source in
      /// DragDropStart and allows right-side resets in ResetSide.
      /// </summary>
      public enum Mode
      {
         Normal = 0,
         Testing = 1,
         DemoBattle = 2
      }

      private Mode _mode;
      
      public FleetModelVM(VMBundle parameterBundle = null) : base(null)
      {
         if (parameterBundle != null)
         {
            UpdateContent(parameterBundle.Read<Parameters>());
         }

         usrShip = RepositoryDao<UsrShip>.Get(usrShipId);
         // A mothership can never move. Defense1 ships can always move, and other fleet types can
         // move only while FleetService reports the stage as not started.
         canMove = (usrShip.classType != CharacterClass.Mothership) && (fleetType == FleetType.Defense1 || (fleetType != FleetType.Defense1 && FleetService.IsStageStarted(fleetType) == false));
         formation = usrShip.formation;
         // Must come after UpdateContent, because BodyPrefab picks the model by side.
         prefabName = BodyPrefab(); // Prefab file name
         var path = "05_Prefabs/Ships/" + prefabName;
         prefab = Resources.Load(path); 
         var shipTypeIconStr = string.Empty;
         // classType is tested as bit flags in the order FleetGuardian, Carrier, Destroyer. The
         // first match wins, so a ship with both Carrier and Destroyer bits gets the carrier icon.
         if ((usrShip.classType & CharacterClass.FleetGuardian) > 0)
         {
            shipTypeIconStr = "v8_ship_type_fg";
         }
         else if ((usrShip.classType & CharacterClass.Carrier) > 0)
         {
            shipTypeIconStr = "v8_ship_type_cv";
         }
         else if ((usrShip.classType & CharacterClass.Destroyer) > 0)
         {
            shipTypeIconStr = "v8_ship_type_ds";
         }
         else
         {
            shipTypeIconStr = string.Empty;
         }

         // Example: stack 5 gives the label "x 5". The returned UI is kept in ui so Close can
         // close it.
         ui = UiFleetModelVM.Create(shipTypeIconStr, $"x {stack}", this);
      }

      public string key
      {
         get { return _key; }
         set { SetProperty(ref _key, value, () => key); }
      }

      public string usrShipId
      {
         get { return _usrShipId; }
         set { SetProperty(ref _usrShipId, value, () => usrShipId); }
      }

      public string level
      {
         get { return _level; }
         set { SetProperty(ref _level, value, () => level); }
      }

      public Vector3 pos
      {
         get { return _pos; }
         set { SetProperty(ref _pos, value, () => pos); }
      }

      public PanelFleetMapVM.Side side
      {
         get { return _side; }
         set { SetProperty(ref _side, value, () => side); }
      }

      public bool dragDropStart
      {
         get { return _dragDropStart; }
         private set { SetProperty(ref _dragDropStart, value, () => dragDropStart); }
      }

      public int stack
      {
         get { return _stack; }
         private set { SetProperty(ref _stack, value, () => stack); }
      }

      public int star
      {
         get { return _star; }
         set { SetProperty(ref _star, value, () => star); }
      }

      public FleetModelVM.Parameters parameters
      {
         get { return _parameters; }
         set { SetProperty(ref _parameters, value, () => parameters); }
      }

      public string icon
      {
         get { return _icon; }
         set { SetProperty(ref _icon, value, () => icon); }
      }

      public UnityEngine.Object prefab
      {
         get { return _prefab; }
         set { SetProperty(ref _prefab, value, () => prefab); }
      }

      public string prefabName
      {
         get { return _prefabName; }
         set { SetProperty(ref _prefabName, value, () => prefabName); }
      }

      public UsrShip usrShip
      {
         get { return _usrShip; }
         set { SetProperty(ref _usrShip, value, () => usrShip); }
      }

      public Formation formation
      {
         get { return _formation; }
         set { SetProperty(ref _formation, value, () => formation); }
      }

      public FleetType fleetType
      {
         get { return _fleetType; }
         set { SetProperty(ref _fleetType, value, () => fleetType); }
      }

      public string cfgStageId
      {
         get { return _cfgStageId; }
         set { SetProperty(ref _cfgStageId, value, () => cfgStageId); }
      }

      public bool canMove
      {
         get { return _canMove; }
         private set { SetProperty(ref _canMove, value, () => canMove); }
      }

      public FleetModelVM.Mode mode
      {
         get { return _mode; }
         private set { SetProperty(ref _mode, value, () => mode); }
      }

      public void FleetItem()
      {
      }
      
      public string BodyPrefab()
      {
         var cfgShip = usrShip.cfgShip;
         // The second model is used only on the right side and only when exactly two are listed.
         // Example: two entries on the Right gives model3D[1]; any other case gives model3D[0].
         if (side == PanelFleetMapVM.Side.Right && cfgShip.model3D.Length == 2)
         {
            return cfgShip.model3D[1];
         }
         return cfgShip.model3D[0];
      }

      /// <summary>
      /// Reapplies the stored Parameters, so properties changed since creation (side, stack, key
      /// and others) return to their original values.
      /// </summary>
      public void Refresh()
      {
         UpdateContent(_parameters);
      }

      public class Parameters
      {
         public Model.FleetType fleetType;
         public string key;
         public string usrShipId;
         public Vector3 pos;
         public PanelFleetMapVM.Side side;
         public int stack;
         public int star;
         public string icon;
         public string level;
         
         public bool dragDropStart;

         public string cfgStageId;

         public FleetModelVM.Mode mode;
      }

      public void UpdateContent(FleetModelVM.Parameters param)
      {
         // The reference is stored even when null, and a null leaves every other property
         // unchanged.
         parameters = param;
         if (parameters != null)
         {
            fleetType = parameters.fleetType;
            key = parameters.key;
            usrShipId = parameters.usrShipId;
            side = parameters.side;
            pos = parameters.pos;
            stack = parameters.stack;
            star = parameters.star;
            icon = parameters.icon;
            level = parameters.level;
            dragDropStart = parameters.dragDropStart;
            cfgStageId = parameters.cfgStageId;
            mode = parameters.mode;            
         }
      }

      /// <summary>
      /// Left-side models always have their five PlayerPrefs entries deleted and are removed from
      /// the open panel for that side. Right-side models are cleared only in DemoBattle or Testing
      /// mode. In every case side ends as None.
      /// </summary>
      public void ResetSide()  
      {
         var pnlKey = ModeStr();
         if (side == PanelFleetMapVM.Side.Left)
         {
            // Example: mode Testing, fleetType Defense1 and key "3" delete "TestDefense1.Left3",
            // its x, y and z variants, and "TestDefense1.LeftCount3".
            PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Left{key}");
            PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Left{key}x");
            PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Left{key}y");
            PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Left{key}z");
            PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.LeftCount{key}");
            // The panel is matched on the current side, which is why side is reset only after this
            // lookup.
            var panelFleetMapVm = VMManager.ResolveSingle<PanelFleetMapVM>(e =>  e.closed == false && e.side == side);
            panelFleetMapVm.RemoveItem(key);
         }
         else if (side == PanelFleetMapVM.Side.Right)
         {
            if (mode == Mode.DemoBattle || mode == Mode.Testing)
            {
               PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Right{key}");
               PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Right{key}x");
               PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Right{key}y");
               PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.Right{key}z");
               PlayerPrefs.DeleteKey($"{pnlKey}{fleetType}.RightCount{key}");
               var panelFleetMapVm = VMManager.ResolveSingle<PanelFleetMapVM>(e =>  e.closed == false && e.side == side);
               panelFleetMapVm.RemoveItem(key);
            }

         }
         // With side None, a later drag is treated as a fresh pick from the list, and a drop on an
         // unknown surface closes the model.
         side = PanelFleetMapVM.Side.None;
      }

      private void DeselectOther()
      {
         // Clears the drag flag on every other open model so that only this one stays in the
         // dragged state.
         var fleets = VMManager.ResolveMult<FleetModelVM>(e => e.closed == false);
         if (fleets != null)
         {
            foreach (var fleetModelVm in fleets)
            {
               if (fleetModelVm != this)
               {
                  fleetModelVm.dragDropStart = false;
               }
            }
         }
      }

      public void Select()
      {
         DeselectOther();
      }
      
      /// <summary>
      /// Shows again the panels that DragDropStart hid.
      /// </summary>
      public void DragDropEnd()
      {
         dragDropStart = false;
         
         var panelFleetChoiceVm = VMManager.ResolveSingle<PanelFleetChoiceVM>(null);
         var panelFleetVsVM = VMManager.ResolveSingle<PanelFleetVsVM>(null);
         var panelEnemyEncounteredVm = VMManager.ResolveSingle<PanelEnemyEncounteredExVM>(null);
         var panelFleetSetupVm = VMManager.ResolveSingle<PanelFleetSetupVM>(null);

         panelFleetChoiceVm.Show();
         if (panelFleetVsVM != null)
         {
            panelFleetVsVM.Show();
         }

         if (panelEnemyEncounteredVm != null)
         {
            panelEnemyEncounteredVm.Show();
         }

         if (panelFleetSetupVm != null)
         {
            panelFleetSetupVm.Show();
         }

      }

      public void DragDropStart()
      {
         var panelFleetChoiceVm = VMManager.ResolveSingle<PanelFleetChoiceVM>(null);
         var panelFleetVsVM = VMManager.ResolveSingle<PanelFleetVsVM>(null);
         var panelEnemyEncounteredVm = VMManager.ResolveSingle<PanelEnemyEncounteredExVM>(null);
         var panelFleetSetupVm = VMManager.ResolveSingle<PanelFleetSetupVM>(null);

         // Side None means the model was picked from the choice list, so a new model carrying the
         // taken stack is created instead of moving this one.
         if (side == PanelFleetMapVM.Side.None)
         {
            var usrship = RepositoryDao<UsrShip>.Get(usrShipId);
            var cfgship = RepositoryDao<CfgShip>.Get(usrship.cfgThingId);
            var usrAccount = GameAccountService.GetUsrGameAccount();
            // Example: 10 remaining in the list and troopCount 4 give 4. A troop ship with
            // troopRemain 3 is then capped to 3, troopRemain drops to 0 and unitRemain drops by 1.
            var stackSize = Mathf.Min(panelFleetChoiceVm.GetItemRemainingCount(usrShipId), cfgship.troopCount);
            if (mode == Mode.Testing)
            {
               stackSize = Mathf.Min(panelFleetChoiceVm.GetItemRemainingCount(usrShipId), usrship.stack);
            }
            // Any ship without the Battleship bit counts as a troop and draws on troopRemain;
            // battleships draw on bsRemain.
            var isTroop = (usrship.classType & CharacterClass.Battleship) == 0;
            if (isTroop)
            {
               stackSize = Mathf.Min(stackSize, usrAccount.troopRemain);
               usrAccount.troopRemain -= stackSize;
               usrAccount.unitRemain--;
            }
            else
            {
               stackSize = Mathf.Min(stackSize, usrAccount.bsRemain);
               usrAccount.bsRemain -= stackSize;
               usrAccount.unitRemain--;
            }
            var param = new FleetItemVM.Parameters {fleetType = fleetType, key = key, usrShipId = usrShipId, pos = pos, side = side, star = cfgship.star, stack = stackSize, icon = usrship.icon, level = usrship.level.ToString()};
            panelFleetChoiceVm.RemoveItem(param);
            // The new model starts in the drag state with the capped stack and inherits this
            // model's key, side (None), stage id and mode.
            Create(fleetType, key, usrShipId, pos, side, stackSize, cfgship.star, usrship.icon, usrship.level.ToString(), true, cfgStageId, mode);
         }
         else
         {
            // An already placed model is being moved, so it becomes the only selected one.
            dragDropStart = true;
            DeselectOther();
         }
         
         // The panels stay hidden for the whole drag until DragDropEnd.
         panelFleetChoiceVm.Hide();
         if (panelFleetVsVM != null)
         {
            panelFleetVsVM.Hide();
         }

         if (panelEnemyEncounteredVm != null)
         {
            panelEnemyEncounteredVm.Hide();
         }

         if (panelFleetSetupVm != null)
         {
            panelFleetSetupVm.Hide();
         }
      }

      /// <summary>
      /// Packs all arguments into Parameters inside a bundle, which the constructor reads back
      /// through UpdateContent.
      /// </summary>
      public static FleetModelVM Create(FleetType fleetType, string key, string usrShipId, Vector3 pos, PanelFleetMapVM.Side side, int stack, int star, string icon, string level, bool kdragDropStart, string kCfgStageId, FleetModelVM.Mode kMode)
      {
         var parameterBundle = new VMBundle();
         var parameters = new FleetModelVM.Parameters
         {
            fleetType = fleetType, key = key, usrShipId = usrShipId, pos = pos, side = side, star = star, stack = stack, icon = icon, level = level, dragDropStart = kdragDropStart, cfgStageId = kCfgStageId, mode = kMode
         };

         parameterBundle.Write(parameters);
         return CreateViewModel<FleetModelVM>(parameterBundle);
      }

      /// <summary>
      /// A model that was never placed is closed, and Close returns its stack to the account and to
      /// the choice list.
      /// </summary>
      public void DragDropReleaseOnUnknownSurface()
      {
         dragDropStart = false;
         if (side == PanelFleetMapVM.Side.None)
         {
            Close();
         }
      }

      private string ModeStr()
      {
         switch (mode)
         {
            case Mode.DemoBattle:
               return "Demo";
            case Mode.Testing:
               return "Test";
         }

         return string.Empty;
      }
      
      /// <summary>
      /// Side and fleetType are changed only when key is empty. The key becomes the first i from 1
      /// to 15 whose "{prefix}{fleetType}.{side}Count{i}" entry is absent; if all 15 exist, key
      /// stays empty. Example: Count1 and Count2 present gives key "3".
      /// </summary>
      public void AssignKeyIfEmpty(PanelFleetMapVM.Side newSide, FleetType kFleetType)
      {
         if (key == string.Empty)
         {
            side = newSide;
            fleetType = kFleetType; // world map or fleetMap
            var pnlKey = ModeStr();
            for (int i = 1; i <= 15; i++)
            {
               if (PlayerPrefs.HasKey($"{pnlKey}{fleetType}.{side}Count{i}") == false)
               {
                  key = i.ToString();
                  break;
               }
            }
         }
      }

      public void PushToPool(GameObject obj)
      {
         var shipPool = BaseVM.Instance<ShipPoolVM>(true);
         // Pooled under prefabName, so objects are grouped by prefab file.
         shipPool.Push(prefabName, obj);
      }

      public override void Close()
      {
         // The closed check makes the refund and UI close happen at most once, even if Close is
         // called again.
         if (closed == false)
         {
            var panelFleetChoiceVm = VMManager.ResolveSingle<PanelFleetChoiceVM>(null); // if null, UiFleetModelVm->Close()
            if (panelFleetChoiceVm != null)
            {
               var param = new FleetItemVM.Parameters
               {
                  fleetType = fleetType,
                  key = key, usrShipId = usrShipId,
                  pos = pos,
                  side = side,
                  star = star,
                  stack = stack,
                  icon = icon,
                  level = level
               };
            // Returns the item with its current stack to the choice list.
            panelFleetChoiceVm.AddItem(param);

               var usrship = RepositoryDao<UsrShip>.Get(usrShipId);
               var isTroop = (usrship.classType & CharacterClass.Battleship) == 0;
               var usrAccount = GameAccountService.GetUsrGameAccount();
               // Mirrors DragDropStart: the stack goes back to the allowance it was taken from,
               // and one unit is restored.
               if (isTroop)
               {
                  usrAccount.troopRemain += stack;
               }
               else
               {
                  usrAccount.bsRemain += stack;
               }
               usrAccount.unitRemain++;
            }

            // Lets an open fleet map scroll again once this model is gone.
            var panel = VMManager.ResolveSingle<FleetMapVM>(e => e.closed == false);
            if (panel != null)
            {
               panel.EnableScroll();
            }
         
            if (ui != null)
            {
               ui.Close();
            }
         }

         // Base Close is called even when the model was already closed.
         base.Close();
      }

      public void OnApplicationPause(bool pause)
      {
         // If the application pauses while a model taken from the list is still unplaced, the drag
         // is ended and the model is closed, which refunds its stack.
         if (pause)
         {
            if (side == PanelFleetMapVM.Side.None)
            {
               DragDropEnd();
               DragDropReleaseOnUnknownSurface();
            }
         }
      }

      private UiFleetModelVM ui;
   }
}
