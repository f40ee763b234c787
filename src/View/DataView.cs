/*
 * Sets uiDontDestroyOnLoad before the base Start runs and lets callers start a data load. LoadData
 * runs a coroutine that waits one fixed-update step and then hands the callback to
 * DataService.instance.Load.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Service;

namespace View
{
    [View("05_Prefabs/Test/Data")]
    public class DataView : BaseView
    {

        public new ViewModel.DataVM viewModel
        {
            get{ return (ViewModel.DataVM)base.viewModel;}
            set{ base.viewModel = value;}
        }

        protected override void Start()
        {
            uiDontDestroyOnLoad = true;
            base.Start();
            
        }

        public void LoadData(Action<bool> callback)
        {
            StartCoroutine(LoadDataAsync(callback));
        }

        static IEnumerator LoadDataAsync(Action<bool> callback)
        {
            yield return new WaitForFixedUpdate();
            DataService.instance.Load(callback);
        }
    }
}
