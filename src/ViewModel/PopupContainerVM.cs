/*
 * Keeps one popup at a time in a static slot shared by all subclasses. Create<T> builds a new T
 * only when the slot is empty, closed or holds another type. Before that it fades out the current
 * popup, closes every open PanelAccelerateVM at once and fades out any open T; otherwise the
 * existing popup stays and the bundle is ignored. SetPopup replaces the slot after fading out the
 * old popup. ClosePopup and ClosePopupNow clear the slot with or without a fade, returning whether
 * a popup was open.
 */
using Model;
using System.Linq;

namespace ViewModel
{
    public abstract class PopupContainerVM : BaseVM
    {
        protected static BaseVM popupVm = null;

        public PopupContainerVM() : base(null)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected void Create<T>(VMBundle parameterBundle = null) where T : BaseVM
        {
            if (popupVm == null || popupVm.closed || (popupVm.GetType() != typeof(T)))
            {
                if (popupVm != null && !popupVm.closed)
                {
                    popupVm.FadeOutNClose();
                }
                foreach (var vm in VMManager.ResolveMult<PanelAccelerateVM>(e => !e.closed).ToArray())
                {
                    vm.Close();
                }
                foreach (var vm in VMManager.ResolveMult<T>(e => !e.closed).ToArray())
                {
                    vm.FadeOutNClose();
                }
                popupVm = CreateViewModel<T>(parameterBundle);
            }
        }

        public static void SetPopup(BaseVM baseVm)
        {
            if (popupVm != null && !popupVm.closed)
            {
                popupVm.FadeOutNClose();
            }
            popupVm = baseVm;
        }

        public static bool ClosePopup()
        {
            if (popupVm != null && !popupVm.closed)
            {
                popupVm.FadeOutNClose();
                popupVm = null;
                return true;
            }
            return false;
        }

        public static bool ClosePopupNow()
        {
            if (popupVm != null && !popupVm.closed)
            {
                popupVm.Close();
                popupVm = null;
                return true;
            }
            return false;
        }
    }
}
