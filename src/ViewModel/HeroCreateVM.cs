using Model;
using Model.Item;
using View;

namespace ViewModel
{
    /// <summary>
    /// Hero creation screen. It opens the three pages (class, gender, appearance) and moves
    /// between them through pageNo; on the last page the name and portrait are chosen and the
    /// hero is created through CharacterService.
    /// </summary>
    [ViewModel(typeof(HeroCreateView))]
    public class HeroCreateVM : BaseVM
    {
        public class Parameters
        {
        }

        /// <summary>
        /// Portrait, face and hair images are numbered from 001 to 010.
        /// </summary>
        const int imageCount = 10;
        const string iconPath = "03_Textures/UI/icon portrait/";

        private string _nameInput = string.Empty;
        private string _heroIcon = string.Empty;
        private int _pageNo;

        private Page0VM page0VM;
        private Page1VM page1VM;
        private Page2VM page2VM;

        private CharacterClass classType = CharacterClass.Ranger;
        private bool isMale = true;
        private int portraitIndex = 1;

        public HeroCreateVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            NameGenerator.instance.Setup();
            UpdateHeroIcon();

            page0VM = CreateViewModel<Page0VM>();
            page0VM.onClassChanged += (c) => { classType = c; };
            page0VM.onNext += () => { pageNo = 1; };

            page1VM = CreateViewModel<Page1VM>();
            page1VM.onGenderChanged += (g) => { isMale = g == Gender.Male; UpdateHeroIcon(); };
            page1VM.onPrevious += () => { pageNo = 0; };
            page1VM.onNext += () =>
            {
                page2VM.Setup(isMale);
                pageNo = 2;
            };

            var bundle = new VMBundle();
            bundle.Write(new Page2VM.Parameters { faceCount = imageCount, hairCount = imageCount, hairColorCount = imageCount });
            page2VM = CreateViewModel<Page2VM>(bundle);
            page2VM.onPrevious += () => { pageNo = 1; };
            page2VM.onConfirm += Create;
        }

        public string nameInput
        {
            get { return _nameInput; }
            set { SetProperty(ref _nameInput, value, () => nameInput); }
        }

        /// <summary>
        /// Texture path of the chosen portrait.
        /// </summary>
        public string heroIcon
        {
            get { return _heroIcon; }
            set { SetProperty(ref _heroIcon, value, () => heroIcon); }
        }

        public int pageNo
        {
            get { return _pageNo; }
            set { SetProperty(ref _pageNo, value, () => pageNo); }
        }

        public void AutoName()
        {
            NameGenerator.instance.SetGender(isMale);
            nameInput = NameGenerator.instance.GetRandomName();
        }

        /// <summary>
        /// Steps to the next portrait of the chosen gender, back to the first after the last.
        /// </summary>
        public void ChangePortrait()
        {
            portraitIndex = portraitIndex % imageCount + 1;
            UpdateHeroIcon();
        }

        private void UpdateHeroIcon()
        {
            heroIcon = iconPath + (isMale ? "m_portrait_" : "f_portrait_") + portraitIndex.ToString("000");
        }

        /// <summary>
        /// The hero is the account's ship of the chosen class (ids 1 to 4 for Ranger, Speeder,
        /// Tank, Battleship, as on the job select panel). An empty name is refused.
        /// </summary>
        private void Create()
        {
            if (string.IsNullOrEmpty(nameInput))
            {
                MessageVM.CreateMessage("Notice", "Please enter a name.", "OK", null);
                return;
            }

            string shipId = "1";
            switch (classType)
            {
                case CharacterClass.Speeder:
                    shipId = "2";
                    break;
                case CharacterClass.Tank:
                    shipId = "3";
                    break;
                case CharacterClass.Battleship:
                    shipId = "4";
                    break;
            }

            UsrShip usrShip = RepositoryDao<UsrShip>.Get(shipId);
            Service.CharacterService.Create(heroIcon, nameInput, usrShip, CreateHeroCallback);
        }

        private void CreateHeroCallback(bool status)
        {
            if (status)
            {
                AppVM.LoadLevel("Home");
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.CharacterService.instance.status, "Retry", Create, false);
            }
        }

        public override void Dispose()
        {
            if (page2VM != null && page2VM.panelFaceSelectVM != null)
            {
                page2VM.DestoryVM();
            }
            if (page0VM != null) page0VM.Close();
            if (page1VM != null) page1VM.Close();
            if (page2VM != null) page2VM.Close();
            base.Dispose();
        }

        public void UpdateContent(Parameters parameters)
        {
        }
    }
}
