/*
 * Drives the maintenance screen. The constructor picks a message from MaintenanceService state,
 * closes any open message, chat, connecting, fade and meta-game view models, subscribes to socket
 * disconnects, and unbinds PanelConnectingVM. ConnectServer lets only one request run at a time
 * through the connecting flag. Its callback reports the server as up only when the request
 * succeeded and the connector status equals 1. A static helper decides whether the Maintenance
 * scene should be loaded at all.
 */
using ZeroFormatter;
using Model;
using Model.Character;
using Model.Item;
using System;
using System.Linq;
using UnityEngine;
using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelSystemMaintenanceView))]
	public class PanelSystemMaintenanceVM : BaseVM
	{
		private string _message = string.Empty;
		public string message
		{
			get { return _message; }
			set { SetProperty(ref _message, value, () => message); }
		}

		private bool _serverIsUp = false;
		public bool serverIsUp
		{
			get { return _serverIsUp; }
			set { SetProperty(ref _serverIsUp, value, () => serverIsUp); }
		}

		private bool connecting = false;
		
		public PanelSystemMaintenanceVM(VMBundle parameterBundle = null) : base(null)
		{
			
			if(parameterBundle != null)
				UpdateContent(parameterBundle.Read<Parameters>());

            // Checked in order: network failure first, then an upTime still ahead of
            // DateTime.UtcNow, and otherwise the maintenance-now text. For example, with no
            // network failure and upTime one hour ahead, the in-progress message is used. Every
            // message formats upTime in local time.
            if (Service.MaintenanceService.networkFailed)
            {
                message = string.Format(Language.Get("You network seems having problem"), Service.MaintenanceService.upTime.ToLocalTime());
            }
			else if (DateTime.UtcNow < Service.MaintenanceService.upTime)
            {
                message = string.Format(Language.Get("System Maintence In progress"), Service.MaintenanceService.upTime.ToLocalTime());
			}
            else
            {
                message = string.Format(Language.Get("System Maintenance Now"), Service.MaintenanceService.upTime.ToLocalTime());
            }

            // Each lookup targets an instance that is not yet closed; null means none is open and
            // nothing needs closing.
            MessageVM mvm = VMManager.ResolveSingle<MessageVM>(e => !e.closed);
            if (mvm != null)
            {
                mvm.Close();
            }

            ChatVM cvm = VMManager.ResolveSingle<ChatVM>(e => !e.closed);
            if (cvm != null)
            {
                cvm.Close();
            }

            PanelConnectingVM pcvm = VMManager.ResolveSingle<PanelConnectingVM>(e => !e.closed);
            if (pcvm != null)
            {
                pcvm.Close();
            }

            PanelFadeVM pfvm = VMManager.ResolveSingle<PanelFadeVM>(e=>!e.closed);
            if(pfvm != null)
            {
                pfvm.Close();
            }

            MetaGameVM mgvm = VMManager.ResolveSingle<MetaGameVM>(e => !e.closed);
            if (mgvm != null)
            {
                mgvm.Close();
            }

            // Paired with the removal in Dispose.
            Service.SocketService.instance.onDisconnected += OnSocketDisconnected;

            PanelConnectingVM.UnBind();
        }

        public override void Dispose()
		{
            Service.SocketService.instance.onDisconnected -= OnSocketDisconnected;
			base.Dispose();
		}

		private void OnSocketDisconnected()
		{
			// A dropped socket also clears the flag, so ConnectServer can be tapped again.
			connecting = false;
		}

        public static PanelSystemMaintenanceVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters parameterPackage = new Parameters
            {

            };

            bundle.Write<Parameters>(parameterPackage);

            return CreateViewModel<PanelSystemMaintenanceVM>(bundle);
        }

		public void ConnectServer()
		{
			// Taps made while a request is in flight are ignored; the callback or a disconnect
			// clears the flag.
			if (connecting)
				return;
			connecting = true;
			Service.GameAccountService.ConnectServer(ConnectServerCallback);
		}

		private void ConnectServerCallback(bool _result)
		{
			// On failure, or on any other connector status, serverIsUp becomes false and the
			// previous message stays.
			serverIsUp = _result && Connector.Instance.serverStatus == 1;
			connecting = false;

			if (serverIsUp) {
				message = "Game Server is up now. Please tap OK to continue.";
			}			
		}

		public void Login()
		{
			AppVM.LoadLevel("Login", false, false);
		}

        public void UpdateContent(Parameters parameters)
        {
        }

        public class Parameters
        {
        }

        //Helper
        public static void launchMaintenanceWindowIfNeeded()
        {
			// An empty repository yields a default pair whose Value is null, which the check below
			// handles.
			var downTime = RepositoryDao<Model.Game.UsrDownTime>.GetAll().FirstOrDefault().Value;
			// Needed only while a stored down time has not finished: none stored or already over loads nothing.
			if (downTime == null || Service.TimeService.TimeRemain(downTime.finishedAt) == TimeSpan.Zero)
			{
				return;
			}

			// begin maintenance screen in its own scene
			AppVM.LoadLevel("Maintenance", true, true);
        }
    }
}
