/*
 * View model for the fleet map screen. The constructor reads Parameters from the bundle and turns
 * team B off for every fleet type from StoryBattle upward. It builds the scene and skybox names
 * from the chosen planet's system number, then hides the farm, top, chat and defense views and
 * keeps references to them so Dispose can show them again. Scrolling is triggered only by change
 * notifications (ScrollNow, EnableScroll), and ScrollFinished then starts the battle on an open
 * PanelFleetVsVM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Atlas;
using Model.Game;
using Service;
using UnityEngine;
using UnityEngine.UI;
using View;

namespace ViewModel
{
   [ViewModel(typeof(FleetMapView))]
   public class FleetMapVM : BaseVM
   {
      private bool _enableTeamB;
      public void ScrollNow()
      {
         // Raises a notification for scrollOnce without changing its value, so the view is
         // signalled on every call even though the field never flips.
         OnPropertyChanged(() => scrollOnce);
      }
      
      public void ScrollFinished()
      {
         // Only a PanelFleetVsVM that is still open is used; with none open, finishing the scroll
         // does nothing.
         var panelFleetVsVm = VMManager.ResolveSingle<PanelFleetVsVM>(e => e.closed == false);
         if (panelFleetVsVm != null)
         {
            panelFleetVsVm.Battle();
         }
      }
      
      public class Parameters
      {
         public FleetType fleetType;
         public bool testing;
      }

      private FleetType _fleetType;
      private string _scene;
      private string _skyBox;
      private bool _enableScroll;
      private bool _testing;
      private bool _scrollOnce;

      public static FleetMapVM Create(FleetType fleetType, bool kTesting)
      {
         var parameterBundle = new VMBundle();
         var parameters = new Parameters
         {
            fleetType = fleetType, testing = kTesting
         };
         parameterBundle.Write(parameters);
         return CreateViewModel<FleetMapVM>(parameterBundle);
      }

      public FleetMapVM(VMBundle parameterBundle = null) : base(null)
      {
         _enableTeamB = true;

         if (parameterBundle != null)
         {
            UpdateContent(parameterBundle.Read<Parameters>());
         }

         // Depends on FleetType declaration order, since every value at or after StoryBattle hides
         // team B. Without a bundle, fleetType keeps its enum default here.
         if (fleetType >= FleetType.StoryBattle)
         {
            enableTeamB = false;
         }

         var usrAccount = GameAccountService.GetUsrGameAccount();
         // A "battle planet" entry in PlayerPrefs takes priority; the account's currentPlanetId is
         // only the fallback.
         var planetId = PlayerPrefs.GetString("battle planet", usrAccount.currentPlanetId);
         var cfgPlanet = RepositoryDao<CfgPlanet>.Get(planetId);
         
         // Example: system 3 gives scene "scene03" and skyBox "sky003/sky003".
         scene = $"scene{cfgPlanet.system:D2}";
         skyBox = $"sky{cfgPlanet.system:D3}/sky{cfgPlanet.system:D3}";
         // check usrAccount.storyFinished
         if (usrAccount != null && usrAccount.DemoBattleFinished() == false)
         {
            // If storyFinished is still empty, ScrollNow is bound to changes of that list.
            // Otherwise it is called through AppVM.CallCoroutine with 0.5f.
            if (usrAccount.storyFinished.Count() == 0)
            {
               Bind<UsrGameAccount, List<string>>(usrAccount, g => g.storyFinished, ScrollNow);
            }
            else
            {
               AppVM.CallCoroutine(ScrollNow, 0.5f);   
            }
         }

         // Runs last, and the resolved views are kept in fields so RestoreOtherUI can show the
         // same instances later.
         HideOtherUI();
      }

      public bool enableTeamB
      {
         get { return _enableTeamB; }
         set { SetProperty(ref _enableTeamB, value, () => enableTeamB); }
      }

      public FleetType fleetType
      {
         get { return _fleetType; }
         set { SetProperty(ref _fleetType, value, () => fleetType); }
      }

      public string scene
      {
         get { return _scene; }
         private set { SetProperty(ref _scene, value, () => scene); }
      }

      public string skyBox
      {
         get { return _skyBox; }
         private set { SetProperty(ref _skyBox, value, () => skyBox); }
      }

      public bool enableScroll
      {
         get { return _enableScroll; }
         set { SetProperty(ref _enableScroll, value, () => enableScroll); }
      }

      public bool testing
      {
         get { return _testing; }
         set { SetProperty(ref _testing, value, () => testing); }
      }

      public bool scrollOnce
      {
         get { return _scrollOnce; }
         set { SetProperty(ref _scrollOnce, value, () => scrollOnce); }
      }

      private FarmVM farmVm;
      private PanelDefenseVM panelDefenseVm;
      private PanelMainTopVM panelMainTopVm;
      private ChatVM chatVm;
      
      private void HideOtherUI()
      {
         farmVm = VMManager.ResolveSingle<FarmVM>(null);
         if (farmVm != null)
         {
            farmVm.Hide();
         }

         panelMainTopVm = VMManager.ResolveSingle<PanelMainTopVM>(null);
         if (panelMainTopVm != null)
         {
            panelMainTopVm.Hide();
         }

         chatVm = VMManager.ResolveSingle<ChatVM>(null);
         if (chatVm != null)
         {
            chatVm.Hide();
         }

         panelDefenseVm = VMManager.ResolveSingle<PanelDefenseVM>(null);
         if (panelDefenseVm != null)
         {
            panelDefenseVm.Hide();
         }
      }

      /// <summary>
      /// Shows every view that HideOtherUI found, whether or not it was visible before.
      /// </summary>
      private void RestoreOtherUI()
      {
         if (farmVm != null)
         {
            farmVm.Show();
         }

         if (panelMainTopVm != null)
         {
            panelMainTopVm.Show();
         }

         if (chatVm != null)
         {
            chatVm.Show();
         }

         if (panelDefenseVm != null)
         {
            panelDefenseVm.Show();
         }
      }

      public void UpdateContent(Parameters parameters)
      {
         fleetType = parameters.fleetType;
         testing = parameters.testing;
      }

      public override void Dispose()
      {
         // Restores the other views before base disposal, so they come back even though this
         // screen goes away.
         RestoreOtherUI();
         base.Dispose();
      }

      /// <summary>
      /// Like ScrollNow, this only raises a notification. FleetModelVM.Close calls it on the open
      /// FleetMapVM.
      /// </summary>
      public void EnableScroll()
      {
         OnPropertyChanged(() => enableScroll);
      }
   }
}
