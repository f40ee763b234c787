// Stand-in for NGUI's UIInput: an editable text value shown on a label, with onChange and onSubmit.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name, Filename }

    public delegate char OnValidate(string text, int charIndex, char addedChar);

    /// <summary>The input whose onChange/onSubmit is running.</summary>
    public static UIInput current;

    /// <summary>The input that has the focus.</summary>
    public static UIInput selection;

    public InputType inputType = InputType.Standard;
    public bool hideInput = false;
    public Validation validation = Validation.None;

    /// <summary>Maximum number of characters (0 = no limit).</summary>
    public int characterLimit = 0;

    /// <summary>PlayerPrefs key the value is saved under (none when empty).</summary>
    public string savedAs;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnValidate onValidate;

    [SerializeField] UILabel mLabel;
    [SerializeField] protected string mValue;

    [System.NonSerialized] protected string mDefaultText = "";
    [System.NonSerialized] protected bool mDoInit = true;
    [System.NonSerialized] protected bool mLoadSavedValue = true;

    /// <summary>The label showing the text. A child "Label" is made when none was given.</summary>
    public UILabel label
    {
        get
        {
            if (mLabel == null)
            {
                GameObject go = NGUITools.AddChild(gameObject);
                go.name = "Label";
                mLabel = go.AddComponent<UILabel>();
                mDoInit = true;
            }
            return mLabel;
        }
        set
        {
            mLabel = value;
            mDoInit = true;
        }
    }

    /// <summary>Text the label shows while the value is empty.</summary>
    public string defaultText
    {
        get
        {
            if (mDoInit) Init();
            return mDefaultText;
        }
        set
        {
            if (mDoInit) Init();
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    /// <summary>The text. Setting a different value validates it, updates the label and runs onChange.</summary>
    public string value
    {
        get
        {
            if (mDoInit) Init();
            return mValue ?? "";
        }
        set
        {
            if (mDoInit) Init();
            string v = Validate(value ?? "");
            if ((mValue ?? "") != v)
            {
                mValue = v;
                mLoadSavedValue = false;
                if (!isSelected) SaveToPlayerPrefs(v);
                UpdateLabel();
                ExecuteOnChange();
            }
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (!value) { if (isSelected) UICamera.selectedObject = null; }
            else UICamera.selectedObject = gameObject;
        }
    }

    public bool isColliderEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
    }

    protected void Init()
    {
        if (!mDoInit || mLabel == null) return;
        mDoInit = false;
        mDefaultText = mLabel.text;
        if (!string.IsNullOrEmpty(mValue)) UpdateLabel();
    }

    protected virtual void Start()
    {
        if (mLoadSavedValue && !string.IsNullOrEmpty(savedAs)) LoadValue();
        else value = (mValue ?? "").Replace("\\n", "\n");
    }

    protected void LoadValue()
    {
        if (string.IsNullOrEmpty(savedAs)) return;
        string val = (mValue ?? "").Replace("\\n", "\n");
        mValue = "";
        value = PlayerPrefs.HasKey(savedAs) ? PlayerPrefs.GetString(savedAs) : val;
    }

    protected void SaveToPlayerPrefs(string val)
    {
        if (string.IsNullOrEmpty(savedAs)) return;
        if (string.IsNullOrEmpty(val)) PlayerPrefs.DeleteKey(savedAs);
        else PlayerPrefs.SetString(savedAs, val);
    }

    /// <summary>
    /// Unlike NGUI's input, focus here only records the selection. No caret is drawn and no typed
    /// or on-screen keyboard text is read, so the text changes only when code assigns value.
    /// </summary>
    protected virtual void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            if (isColliderEnabled) selection = this;
        }
        else if (selection == this)
        {
            selection = null;
            SaveToPlayerPrefs(mValue);
        }
        UpdateLabel();
    }

    protected virtual void OnDisable()
    {
        if (selection == this) selection = null;
    }

    /// <summary>Runs onSubmit (when the input is active) and saves the value.</summary>
    public void Submit()
    {
        if (!NGUITools.GetActive(this)) return;
        mValue = value;
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onSubmit);
            }
            finally
            {
                current = null;
            }
        }
        SaveToPlayerPrefs(mValue);
    }

    protected void ExecuteOnChange()
    {
        if (current == null && EventDelegate.IsValid(onChange))
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }

    /// <summary>Shows the value on the label (the default text while empty and unfocused; stars for hidden input).</summary>
    public void UpdateLabel()
    {
        if (mLabel == null) return;
        if (mDoInit) Init();
        string v = mValue ?? "";
        if (string.IsNullOrEmpty(v) && !isSelected)
        {
            mLabel.text = mDefaultText;
            return;
        }
        if (inputType == InputType.Password || hideInput)
            mLabel.text = new string('*', v.Length);
        else
            mLabel.text = v;
    }

    /// <summary>Applies the validation, onValidate and the character limit.</summary>
    public string Validate(string val)
    {
        if (string.IsNullOrEmpty(val)) return "";
        var sb = new StringBuilder(val.Length);
        for (int i = 0; i < val.Length; ++i)
        {
            char c = val[i];
            if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
            else if (validation != Validation.None) c = Validate(sb.ToString(), sb.Length, c);
            if (c != 0) sb.Append(c);
        }
        string s = sb.ToString();
        if (characterLimit > 0 && s.Length > characterLimit) s = s.Substring(0, characterLimit);
        return s;
    }

    protected char Validate(string text, int pos, char ch)
    {
        switch (validation)
        {
            case Validation.Integer:
                if (ch >= '0' && ch <= '9') return ch;
                if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                return (char)0;
            case Validation.Float:
                if (ch >= '0' && ch <= '9') return ch;
                if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                if (ch == '.' && !text.Contains(".")) return ch;
                return (char)0;
            case Validation.Alphanumeric:
                return char.IsLetterOrDigit(ch) && ch < 128 ? ch : (char)0;
            case Validation.Username:
                if (char.IsLetterOrDigit(ch) && ch < 128) return char.ToLowerInvariant(ch);
                return (char)0;
            case Validation.Name:
                if (char.IsLetter(ch))
                {
                    char last = pos > 0 ? text[pos - 1] : ' ';
                    return last == ' ' ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch);
                }
                if (ch == ' ' && pos > 0 && text[pos - 1] != ' ') return ch;
                if (ch == '\'' && pos > 0 && text[pos - 1] != '\'' && text[pos - 1] != ' ') return ch;
                return (char)0;
            case Validation.Filename:
                if (ch == ':' || ch == '/' || ch == '\\' || ch == '<' || ch == '>' || ch == '|' || ch == '^' || ch == '*' || ch == ';' || ch == '"' || ch == '`' || ch == '\t' || ch == '\n') return (char)0;
                return ch;
        }
        return ch;
    }
}
