/*
 * Holds two display strings, result and iconResult, taken from a bundle, and lets the view close
 * the planet status detail on the first open UiSubmapVM. Create writes an empty Parameters, so
 * both strings become null in place of their placeholders.
 */
using Service;
using ViewModel;
using View;
using Model;
using UnityEngine;
using Model.Game;
using Model.Multiplayer;
using Model.Battle;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(PlanetValView))]
    public class PlanetValVM : BaseVM
    {
        public class Parameters
        {
            public string	result;
            public string	iconResult;
        }
        #region properties
        private string			_result				= "result";
        private string			_iconResult			= "iconResult";
        #endregion
        
        public string			result  			{ get { return _result; 			}	set { SetProperty(ref _result, 			value, () => result); 			} }
        public string		    iconResult		    { get { return _iconResult;         }   set { SetProperty(ref _iconResult,      value, () => iconResult);       } }

        /// <summary>
        /// Nothing happens when no open UiSubmapVM is found.
        /// </summary>
        public void CloseDetail()
        {
            var vm = VMManager.ResolveSingle<UiSubmapVM>((e) =>
            {
                return !e.closed;
            });

            if (vm != null)
            {
                vm.ClosePlanetStatusDetail();
            }


        }

        public PlanetValVM(VMBundle parameterBundle = null): base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

	    public static PlanetValVM Create()
	    {
	        VMBundle bundle = new VMBundle();
	        Parameters parameters = new Parameters()
	        {
	           
	        };
	        bundle.Write(parameters);
	        return BaseVM.CreateViewModel<PlanetValVM>(bundle);
	    }
	
        /// <summary>
        /// Copies both fields as they are, including nulls.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            result = parameters.result;
            iconResult = parameters.iconResult;

        }
    }
}
