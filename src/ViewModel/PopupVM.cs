using Model;
using System;
using System.Collections.Generic;
using View;

namespace ViewModel
{
    public abstract class PopupVM : BaseVM
    {
#if !CONFIGURATION_PRODUCTION
        public static List<Tuple<BaseVM, EventDelegate.Callback>> instances = new List<Tuple<BaseVM, EventDelegate.Callback>>();
#else
        private static List<Tuple<BaseVM, EventDelegate.Callback>> instances = new List<Tuple<BaseVM, EventDelegate.Callback>>();
#endif

        public PopupVM() : base(null)
        {
            instances.Add(new Tuple<BaseVM, EventDelegate.Callback>(this, Close));
            var galaxyMapVm = VMManager.ResolveSingle<GalaxyMapVM>(e => !e.closed);
            if (galaxyMapVm != null)
            {
                galaxyMapVm.EnablePan(false);
            }
            var farmVM = VMManager.ResolveSingle<FarmVM>();
            if (farmVM != null)
            {
                farmVM.SetSpring(false);
            }
            var submapVM = VMManager.ResolveSingle<SubmapVM>();
            if (submapVM != null)
            {
                submapVM.DisablePan();
            }
        }

        public override void Dispose()
        {
            Remove(this);
            base.Dispose();
        }

        public static bool Escape()
        {
            if (instances.Count > 0)
            {
                var instance = instances[instances.Count - 1];
                instance.Item2();
                return true;
            }
            return false;
        }

        public static void Add(BaseVM baseVm, EventDelegate.Callback action)
        {
            instances.Add(new Tuple<BaseVM, EventDelegate.Callback>(baseVm, action));
        }

        public static void Remove(BaseVM baseVm)
        {
            var arr = instances.ToArray();
            for (int index = 0; index < arr.Length; ++index)
            {
                var key = arr[index];
                if (key.Item1 == baseVm)
                {
                    instances.Remove(key);
                }
            }
            if (instances.Count == 0)
            {
                var chatVM = VMManager.ResolveSingle<ChatVM>(e => !e.closed);
                if (chatVM != null && chatVM.showLogs == ChatState.None)
                {
                    var galaxyMapVM = VMManager.ResolveSingle<GalaxyMapVM>(e => !e.closed);
                    if (galaxyMapVM != null)
                    {
                        galaxyMapVM.EnablePan(true);
                    }
                    var farmVM = VMManager.ResolveSingle<FarmVM>();
                    if (farmVM != null)
                    {
                        farmVM.SetSpring(true);
                    }
                    var submapVM = VMManager.ResolveSingle<SubmapVM>();
                    if (submapVM != null)
                    {
                        submapVM.EnablePan();
                    }
                }
            }
        }

        public static int InstanceCount()
        {
            return instances.Count;
        }
    }
}
