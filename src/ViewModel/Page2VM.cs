/*
 * Appearance page of character creation. It holds how many face, hair and hair color options
 * exist. After construction, Setup must be called with the gender; it creates the three selector
 * child view models and relays their change events through this page's own events. Back closes
 * those children through DestoryVM before raising onPrevious. Complete raises onConfirm and leaves
 * them open.
 */
using View;
using System;

using Model;

namespace ViewModel
{
    [ViewModelAttribute(typeof(Page2View))]
	public class Page2VM: BaseVM 
	{
        public class Parameters
        {
            public int faceCount;
            public int hairCount;
            public int hairColorCount;
        }

        /// <summary>
        /// Without a bundle, all three counts stay 0 and Setup builds empty selectors.
        /// </summary>
        public Page2VM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        void DefaultCallback(bool pStatus)
        {
            UnityEngine.Debug.LogWarning("DefaultCallback");
        }

        int _faceCount;
        public int faceCount
        {
            get
            {
                return _faceCount;
            }
            set
            {
                SetProperty(ref _faceCount, value, () => faceCount);
            }
        }

        int _hairCount;
        public int hairCount
        {
            get
            {
                return _hairCount;
            }
            set
            {
                SetProperty(ref _hairCount, value, () => hairCount);
            }
        }

        int _hairColorCount;
        public int hairColorCount
        {
            get
            {
                return _hairColorCount;
            }
            set
            {
                SetProperty(ref _hairColorCount, value, () => hairColorCount);
            }
        }


        public PanelFaceSelectVM panelFaceSelectVM;
        public PanelHairSelectVM panelHairSelectVM;
        public PanelHairColorSelectVM panelHairColorSelectVM;

        public event Action onPageCreated;
        /// <summary>
        /// Copies the current counts into each child's parameters, so UpdateContent must run before
        /// this. Face and hair use _isMale; hair color does not take a gender.
        /// </summary>
        public void Setup(bool _isMale)
        {

            // face select
            {
                var parameterBundle = new VMBundle();
                var parameters = new PanelFaceSelectVM.Parameters()
                {
                    itemCount = faceCount,
                    isMale = _isMale,
                };

                parameterBundle.Write(parameters);
                panelFaceSelectVM = BaseVM.CreateViewModel<PanelFaceSelectVM>(parameterBundle);
                // FaceChanged checks onFaceChanged when a face is clicked, not here, so handlers
                // attached after Setup still receive the event.
                panelFaceSelectVM.onFaceChanged += (string _faceId) => { FaceChanged(_faceId); };
            }

            // hair select
            {
                var parameterBundle = new VMBundle();
                var parameters = new PanelHairSelectVM.Parameters()
                {
                    itemCount = hairCount,
                    isMale = _isMale,
                };

                parameterBundle.Write(parameters);
                panelHairSelectVM = BaseVM.CreateViewModel<PanelHairSelectVM>(parameterBundle);
                panelHairSelectVM.onHairChanged += (string _hairId) => { HairChanged(_hairId); };
            }

            // hair color select
            {
                var parameterBundle = new VMBundle();
                var parameters = new PanelHairColorSelectVM.Parameters()
                {
                    itemCount = hairColorCount,
                };

                parameterBundle.Write(parameters);
                panelHairColorSelectVM = BaseVM.CreateViewModel<PanelHairColorSelectVM>(parameterBundle);
                panelHairColorSelectVM.onHairColorChanged += (string _hairColorId) => { HairColorChanged(_hairColorId); };
            }

            // Raised only after all three selectors exist, so handlers can read their fields.
            if(onPageCreated != null) {
                onPageCreated();
            }
        }

        void FaceChanged(string _faceId)
        {
            if(onFaceChanged != null) {
                onFaceChanged(_faceId);
            }
        }

        void HairChanged(string _hairId)
        {
            if(onHairChanged != null) {
                onHairChanged(_hairId);
            }
        }

        void HairColorChanged(string _hairColorId)
        {
            if(onHairColorChanged != null) {
                onHairColorChanged(_hairColorId);
            }
        }

        public event Action onPrevious;
        public event Action onConfirm;
        public event Action<string> onFaceChanged;
        public event Action<string> onHairChanged;
        public event Action<string> onHairColorChanged;


        /// <summary>
        /// Children are closed before onPrevious, so the previous page starts without this page's
        /// selectors still open.
        /// </summary>
        public void Back()
        {
            UnityEngine.Debug.Log("Back Clicked");
            DestoryVM();
            if (onPrevious != null)
                onPrevious();
        }

        public void Complete()
        {
            UnityEngine.Debug.Log("Complete Clicked");
            if(onConfirm != null)
                onConfirm();
        }



        /// <summary>
        /// Assumes Setup has already run: the three fields are used without null checks, then
        /// cleared.
        /// </summary>
        public void DestoryVM()
        {
            panelFaceSelectVM.Close();
            panelHairSelectVM.Close();
            panelHairColorSelectVM.Close();
            panelFaceSelectVM = null;
            panelHairSelectVM = null;
            panelHairColorSelectVM = null;
        }

        /// <summary>
        /// changes page content
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            // Each assignment goes through SetProperty, so bound views get the new counts.
            faceCount = parameters.faceCount;
            hairCount = parameters.hairCount;
            hairColorCount = parameters.hairColorCount;
        }



    }
}
