/*
 * Panel for setting up an effect player: a player id, five skill ids and a create button. Each
 * input writes its text into the matching view-model field through onChange, and the button calls
 * Createplayer. Start binds everything and then fills the input labels from saved preferences.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/panel Effect Player")]
    public class EffectPlayerView : UIView
    {
        [SerializeField]
        UILabel lblCreatPlayer;
        [SerializeField]
        UIInput playerId;
        [SerializeField]
        UIInput skill1;
        [SerializeField]
        UIInput skill2;
        [SerializeField]
        UIInput skill3;
        [SerializeField]
        UIInput skill4;
        [SerializeField]
        UIInput skill5;
        [SerializeField]
        UIButton btnCreateplayer;

        public new EffectPlayerVM viewModel
        {
            get { return (EffectPlayerVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(lblCreatPlayer, viewModel, vm => vm.createPlayer, true);

            Bind(btnCreateplayer, viewModel.Createplayer, "07_sfx/sfx generic click");

            Bind(playerId, "onChange", viewModel, vm => vm.playerId);
            Bind(skill1, "onChange", viewModel, vm => vm.skill1);
            Bind(skill2, "onChange", viewModel, vm => vm.skill2);
            Bind(skill3, "onChange", viewModel, vm => vm.skill3);
            Bind(skill4, "onChange", viewModel, vm => vm.skill4);
            Bind(skill5, "onChange", viewModel, vm => vm.skill5);
            
            // The labels are filled from PlayerPrefs keys, falling back to the given defaults when
            // a key is absent. Only the label text is written here; nothing in this class saves
            // these keys.
            playerId.label.text = PlayerPrefs.GetString("effectPlayerId", "1");
            skill1.label.text = PlayerPrefs.GetString("effectPlayerSkill1", "30002");
            skill2.label.text = PlayerPrefs.GetString("effectPlayerSkill2", "30003");
            skill3.label.text = PlayerPrefs.GetString("effectPlayerSkill3", "30004");
            skill4.label.text = PlayerPrefs.GetString("effectPlayerSkill4", "30005");
            skill5.label.text = PlayerPrefs.GetString("effectPlayerSkill5", "30006");
        }

        void Update()
        {
        }

    }
}
