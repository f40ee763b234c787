/*
 * Base for NGUI views that can attach themselves under a UI camera and fill their own widget
 * fields by reflection. On Start, when findCameraAsRoot is set and no Camera is found on the view
 * or its parents, the view is reparented under a UICamera-tagged object on its own layer.
 * AutoAssignVariables matches each field of the concrete view type against child widgets whose
 * object names the name helpers turn into camel-case field names. List fields instead receive
 * every child component of their element type.
 */
namespace View
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Threading;
    using UnityEngine;

    public class UIView : BaseView
    {
        [SerializeField]
        protected bool assignNow;
        [SerializeField]
        protected bool findCameraAsRoot = true;

        #region [Method]

        protected override void Start()
        {
            base.Start();
            if (findCameraAsRoot)
            {
                Camera[] currentCameras = this.GetComponentsInParent<Camera>();
                // GetComponentsInParent includes this object itself, so a Camera on the view's own
                // object also counts as already rooted.
                if (currentCameras == null || currentCameras.Length <= 0)
                {
                    GameObject[] uiCams = GameObject.FindGameObjectsWithTag("UICamera");
                    foreach (GameObject cam in uiCams)
                    {
                        // Only the first tagged camera on the same layer is used. If none matches,
                        // the view stays where it is.
                        if (cam.layer == gameObject.layer)
                        {
                            // Setting parent keeps the world position. The following resets snap
                            // the view onto the camera's origin at unit scale.
                            this.transform.parent = cam.transform;
                            this.transform.localPosition = Vector3.zero;
                            this.transform.localScale = Vector3.one;
                            break;
                        }
                    }
                }
            }
        }

        #region [Variable Finder]
        /// <summary>
        /// Maps a widget's object name to a field name. For example, "label_title" becomes "Label
        /// Title", then "LabelTitle", then "labelTitle". An empty name makes name[0] throw.
        /// </summary>
        private static string GetLabelNameHelper(UILabel l)
        {
            var name = ToTitleCase(l.name);
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        private static string GetButtonNameHelper(UIButton _b)
        {
            var name = ToTitleCase(_b.name);
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>
        /// Gives the title-cased name with "Button" and "Btn" removed. For example, "btn_start"
        /// becomes "BtnStart" and then "Start".
        /// </summary>
        private static string GetButtonFunctionHelper(UIButton _b)
        {
            var name = ToTitleCase(_b.name).Replace("Button", string.Empty).Replace("Btn", string.Empty);
            return name;
        }

        private static string GetSpriteNameHelper(UISprite _s)
        {
            var name = ToTitleCase(_s.name);
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        private static string GetTextureNameHelper(UITexture _t)
        {
            var name = ToTitleCase(_t.name);
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>
        /// Casing follows the current thread's culture. A word that is not all capitals has the
        /// letters after its first lowered, so an object named "btnStart" yields "btnstart" and
        /// will not match a field named btnStart, while "btn_start" does.
        /// </summary>
        private static string ToTitleCase(string _name)
        {
            var cultureInfo = Thread.CurrentThread.CurrentCulture;
            var textInfo = cultureInfo.TextInfo;
            return textInfo.ToTitleCase(_name.Replace("_", " ")).Replace(" ", string.Empty);
        }
        #endregion

        /// <summary>
        /// Walks the base-type chain, reducing each generic type to its definition. For example,
        /// List&lt;UILabel&gt; becomes List&lt;&gt; and matches. Stops before object and does not
        /// look at interfaces.
        /// </summary>
        private static bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
        {
            while (toCheck != null && toCheck != typeof(object))
            {
                var cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic == cur)
                {
                    return true;
                }

                toCheck = toCheck.BaseType;
            }
            return false;
        }

        /// <summary>
        /// Fields are matched by exact name to the helper output, and the first matching active
        /// child wins. A field with no match keeps its current value. Any field whose name equals a
        /// public field of UIView or its bases is skipped.
        /// </summary>
        public static void AutoAssignVariables<T>(T _t, GameObject _v) where T : UIView
        {
            // Get UIView reference variable and compare
            FieldInfo[] uiViewReferenceVariables = typeof(UIView).GetFields();
            // NonPublic returns private fields declared on T itself but not private fields of T's
            // base classes.
            FieldInfo[] targetVariables = typeof(T).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo field in targetVariables)
            {
                bool byPass = false;

                // if it is not in the reference variable, assign it
                foreach (FieldInfo r in uiViewReferenceVariables)
                {
                    if (field.Name == r.Name)
                    {
                        byPass = true;
                        break;
                    }
                }
                if (!byPass)
                {
                    // Find and Cache Variable
                    if (field.FieldType == typeof(UIButton))
                    {
                        UIButton[] uiButtons = _v.GetComponentsInChildren<UIButton>();
                        foreach (UIButton b in uiButtons)
                        {
                            string name = UIView.GetButtonNameHelper(b);
                            if (field.Name == name)
                            {
                                field.SetValue(_t, b);
                                break;
                            }
                        }
                    }
                    else if (field.FieldType == typeof(UILabel))
                    {
                        UILabel[] uiLabels = _v.GetComponentsInChildren<UILabel>();
                        foreach (UILabel l in uiLabels)
                        {
                            string name = GetLabelNameHelper(l);
                            if (field.Name == name)
                            {
                                field.SetValue(_t, l);
                                break;
                            }
                        }
                    }
                    else if (field.FieldType == typeof(UISprite))
                    {
                        UISprite[] uiSprites = _v.GetComponentsInChildren<UISprite>();
                        foreach (UISprite s in uiSprites)
                        {
                            string name = GetSpriteNameHelper(s);
                            if (field.Name == name)
                            {
                                field.SetValue(_t, s);
                                break;
                            }
                        }
                    }
                    else if (field.FieldType == typeof(UITexture))
                    {
                        UITexture[] uiTextures = _v.GetComponentsInChildren<UITexture>();
                        foreach (UITexture t in uiTextures)
                        {
                            string name = GetTextureNameHelper(t);
                            if (field.Name == name)
                            {
                                field.SetValue(_t, t);
                                break;
                            }
                        }
                    }
                    else if (IsSubclassOfRawGeneric(typeof(List<>), field.FieldType))
                    {
                        Type[] innerType = field.FieldType.GetGenericArguments();
                        // The element type is known only at run time. So the parameterless generic
                        // GetComponentsInChildren is looked up by name and closed over that type.
                        MethodInfo method = typeof(GameObject).GetMethod("GetComponentsInChildren", new Type[] { });
                        MethodInfo generic = method.MakeGenericMethod(innerType[0]);
                        var results = generic.Invoke(_v, null);
                        // Builds List<element> through its parameterless constructor and copies
                        // the returned array into it item by item.
                        var container = (System.Collections.IList)typeof(List<>).MakeGenericType(innerType).GetConstructor(Type.EmptyTypes).Invoke(null);
                        var enumerator = results as System.Collections.IEnumerable;
                        foreach (var e in enumerator)
                        {
                            container.Add(e);
                        }
                        field.SetValue(_t, container);
                    }
                }
            }
        }
        #endregion
    }
}
