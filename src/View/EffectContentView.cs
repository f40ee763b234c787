/*
 * Edits an effect's prefab name and marker name. ChangeVM binds a view model to two labels and two
 * text inputs, keeps the prefab input in step with later prefab name changes, and rebuilds a popup
 * list of prefab paths found by walking the effects folder on disk. Choosing from the popup goes
 * through SetPrefabName into the view model, which in turn refreshes the prefab input. A lock
 * button reveals the unlocked controls.
 */
using UnityEngine;
using ViewModel;
using System.IO;

namespace View
{
	[View("05_Prefabs/Effect Content")]
	public class EffectContentView : UIView
	{
        [SerializeField]
        private UIInput prefabInput;

        [SerializeField]
        private UIInput markerInput;

        [SerializeField]
        private UILabel lblPrefabName;

		[SerializeField]
		private UILabel lblMarkerName;

        [SerializeField]
        private UIScrollablePopupList prefabPopsList;

        [SerializeField]
        private UIButton btnUnlock;

        [SerializeField]
        private GameObject lockedGO;

        [SerializeField]
        private GameObject unlockedGO;

		public EffectContentVM viewModel { get { return (EffectContentVM) base.viewModel; } set { base.viewModel = value; } }

        /// <summary>
        /// Relative to the process's working directory, so the file walk only finds prefabs when
        /// that directory is the project folder.
        /// </summary>
        private string fullPrefabPath = "Assets/Resources/05_Prefabs/Effects/";
        private string defaultText = string.Empty;

		public EffectContentView()
		{
			// for serialize
		}

		protected override void Start()
		{
			ChangeVM(viewModel != null ? viewModel : null);
		}

		private void Update()
		{}

		/// <summary>
		/// Clearing bindings first keeps a previous view model from still driving these widgets; a
		/// null view model just hides the panel.
		/// </summary>
		public void ChangeVM(EffectContentVM myVM)
		{
			ClearAllBindings();

			if (myVM == null)
			{
				gameObject.SetActive(false);
				return;
			}

			gameObject.SetActive(true);
			viewModel = myVM;
            
            Bind(btnUnlock, OnUnlock, "07_sfx/sfx generic click");

            this.Bind<EffectContentVM, string>(lblPrefabName,  viewModel, vm => vm.prefabName);
            this.Bind<EffectContentVM, string>(lblMarkerName,   viewModel, vm => vm.markerName);

            // Inputs get the current names and refresh their labels before their onChange bindings
            // are added.
            prefabInput.value = viewModel.prefabName;
            markerInput.value = viewModel.markerName;
            
            prefabInput.UpdateLabel();
            markerInput.UpdateLabel();

            this.Bind<EffectContentVM>(prefabInput, "onChange", viewModel, vm => vm.prefabName);
            this.Bind<EffectContentVM>(markerInput, "onChange", viewModel, vm => vm.markerName);

            this.Bind<EffectContentVM, string>(viewModel, vm => vm.prefabName, OnPrefabNameChanged);

            VMChanged();

            // Rebuilt from scratch each time: an empty entry first, then every prefab path, then
            // the selection set to the current name.
            prefabPopsList.items.Clear();
            prefabPopsList.items.Add(string.Empty);
            GetFileList();
            prefabPopsList.value        = viewModel.prefabName;

            prefabInput.defaultText     = defaultText;
            markerInput.defaultText     = defaultText;
		}

        /// <summary>
        /// Adds this folder's files before descending into subfolders, depth first. Names
        /// containing .meta are skipped and .prefab is removed, so Effects/Hit/Fire.prefab is
        /// listed as Hit/Fire.
        /// </summary>
        private void GetFileList(string _dirPath = "")
        {
            var _dir = new DirectoryInfo(fullPrefabPath + _dirPath);

            var _subDirs = _dir.GetDirectories();
            var _files  = _dir.GetFiles();
            
            foreach (var _file in _files)
            {
                if (_file.Name.Contains(".meta"))
                    continue;
                
                string _insertFile = _file.Name.Replace(".prefab", string.Empty);
                _insertFile = _dirPath == string.Empty || string.IsNullOrEmpty(_dirPath) ? _insertFile : _dirPath + "/" + _insertFile;
                prefabPopsList.items.Add(_insertFile);
            }

            foreach (var _subDir in _subDirs)
            {
                string _alteredSubDir = _dirPath == string.Empty || string.IsNullOrEmpty(_dirPath) ? _subDir.Name : _dirPath + "/" + _subDir.Name;
                GetFileList(_alteredSubDir);
            }
        }

        private void OnUnlock()
        {
            lockedGO.SetActive(false);
            unlockedGO.SetActive(true);
        }

        /// <summary>
        /// Reads the popup that is currently raising its event, localizing the value if that popup
        /// is localized; with no current popup it does nothing.
        /// </summary>
        public void SetPrefabName()
        {
            if (UIScrollablePopupList.current != null)
            {
                string selection = UIScrollablePopupList.current.isLocalized ? Localization.Get(UIScrollablePopupList.current.value, true) : UIScrollablePopupList.current.value;
                viewModel.ChangePrefabName(selection);
            }
        }

        private void OnPrefabNameChanged()
        {
            prefabInput.value = viewModel.prefabName;
            prefabInput.UpdateLabel();
        }
	}
}
