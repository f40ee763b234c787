namespace View
{
    using System.Collections.Generic;
    using UnityEngine;
    using ViewModel;

    [View("05_Prefabs/UI/Global/panel message")]
    public class MessageView : UIView
    {
        [SerializeField]
        UILabel lblTitle;

        [SerializeField]
        UILabel lblMessage;

        [SerializeField]
        UIButton btnClose;

        [SerializeField]
        GameObject buttonParent;

        [SerializeField]
        UISprite spriteBg;

        XConfig xConfig;
        MessageConfig config;
        List<BtnConfig> btnConfigs;

        List<GameObject> buttons;
        bool buttonsCreated = false;

        public MessageVM viewModel
        {
            get { return (MessageVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
#if UNITY_EDITOR
            Debug.Log("Title: " + viewModel.mc.Title + " Message: " + viewModel.mc.Message);
#endif
            base.Start();
            xConfig = viewModel.xc;
            config = viewModel.mc;
            btnConfigs = viewModel.bc;
            Bind(lblTitle, viewModel, vm => vm.title);
            Bind(lblMessage, viewModel, vm => vm.message);

            if (string.IsNullOrEmpty(config.Title))
            {
                lblTitle.enabled = false;
            }

            btnClose.gameObject.SetActive(xConfig.ShowX);

            if (viewModel.mapConfirmToEscape)
            {
                if (btnConfigs.Count > 0 && btnConfigs[0].Command != null)
                {
                    btnClose.Bind(() =>
                    {
                        btnConfigs[0].Command();
                        CloseView();
                    });
                }
                else
                {
                    btnClose.Bind(() => CloseView());
                }
            }
            else if (viewModel.mapCancelToEscape)
            {
                if (xConfig.Command != null)
                {
                    btnClose.Bind(() =>
                    {
                        xConfig.Command();
                        CloseView();
                    });
                }
                else
                {
                    btnClose.Bind(() => CloseView());
                }

            }
            transform.localPosition = new Vector3(0, 0, -2000);
        }

        private void Update()
        {
            if (!buttonsCreated)
            {
                buttonsCreated = true;
                CreateButtonHelper();
            }
        }

        private void CloseView()
        {
            viewModel.Close();
        }

        private void CreateButtonHelper()
        {
            if (btnConfigs != null)
            {
                Dictionary<BtnConfig, float> localSize = new Dictionary<BtnConfig, float>();
                Dictionary<BtnConfig, GameObject> localObj = new Dictionary<BtnConfig, GameObject>();
                float totalWidth = 0;
                float widthPadding = 8;
                // Instantiate and enter data into button objects
                foreach (var config in btnConfigs)
                {
                    if (config != null && !string.IsNullOrEmpty(config.Title))
                    {
                        GameObject button = (Resources.Load(string.Format("{0}/{1}", "05_Prefabs/UI/Global", "Button"))) as GameObject;

                        button = GameObject.Instantiate(button);
                        Helpers.SetParent(button.transform, buttonParent.transform, true, true, true, false);
                        button.transform.localScale = Vector3.one;

                        localObj.Add(config, button);

                        var btn = button.GetComponentInChildren<UIButton>();

                        // Tack on callbacks to button objects
                        var config1 = config;

                        if (config.Command != null)
                        {
                            btn.Bind(() =>
                            {
                                config1.Command();
                                CloseView();
                            });
                        }
                        else
                        {
                            btn.Bind(() =>
                            {
                                if (xConfig.Command != null)
                                {
                                    xConfig.Command();
                                }

                                CloseView();
                            });
                        }

                        var lbl = button.GetComponentInChildren<UILabel>();

                        // Take care of possible localization
                        lbl.text = Language.Has(config.Title)
                            ? Language.Get(config.Title)
                            : config.Title;

                        // Get size of button object's inner sprite container for later size editing to ensure all buttons are equal in size
                        var spr = button.GetComponentInChildren<UISprite>();
                        spr.UpdateAnchors();
                        localSize.Add(config, spr.localSize.x);

                        // Set which sprite to use by color
                        switch (config.Col)
                        {
                            case BtnConfig.BtnColor.green:
                                spr.spriteName = "v7_btn_b_green1";
                                break;
                            case BtnConfig.BtnColor.red:
                                spr.spriteName = "v7_btn_b_grey1";
                                break;
                            case BtnConfig.BtnColor.neutral:
                                spr.spriteName = "v7_btn_b_green1";
                                break;
                            default:
                                break;
                        }

                        btn.normalSprite = spr.spriteName;

                        // Get Total Width of all buttons for later
                        totalWidth += spr.localSize.x;
                    }
                }

                // Background position with its height removed
                Vector3 bgWidth = spriteBg.transform.localPosition -
                                          Vector3.up * spriteBg.transform.localPosition.y;

                // Add on space between all objects
                totalWidth += widthPadding * btnConfigs.Count;

                // Determine starting point for first Button
                Vector3 firstLocation = bgWidth - Vector3.right * (totalWidth / 2);


                foreach (var config in btnConfigs)
                {
                    if (config != null && !string.IsNullOrEmpty(config.Title))
                    {
                        // Place at start
                        localObj[config].transform.localPosition = firstLocation + Vector3.right * localSize[config]/2;

                        // Push start forward by width and padding
                        firstLocation += Vector3.right * (localSize[config] + widthPadding * 2);
                    }
                }
            }
        }

        public class XConfig
        {
            public XConfig()
            {
                ShowX = true;
                Command = null;
            }

            public XConfig(EventDelegate.Callback action, bool show = true)
            {
                ShowX = show;
                Command = action;
            }

            public bool ShowX { get; set; }
            public EventDelegate.Callback Command { get; set; }
        }

        public class BtnConfig
        {
            public BtnConfig(string title = "", EventDelegate.Callback action = null,
                BtnConfig.BtnColor color = BtnConfig.BtnColor.neutral)
            {
                Title = title;
                Command = action;
                Col = color;
            }

            public enum BtnColor
            {
                red,
                neutral,
                green
            }

            public BtnColor Col { get; set; }
            public string Title { get; set; }
            public EventDelegate.Callback Command { get; set; }
        }

        public class MessageConfig
        {
            public MessageConfig()
            {
                Title = string.Empty;
                Message = string.Empty;
            }

            public MessageConfig(string title, string message = "")
            {
                Title = title;
                Message = message;
            }

            public string Title { get; set; }
            public string Message { get; set; }
        }
    }
}
