/*
 * Keeps one integer in sync across a text input, plus and minus buttons, a slider and an optional
 * max label. Setup fixes the range, step and value and redraws every widget without raising
 * onChange. After that, each button press, slider move or submitted text computes a new value and
 * passes it to OnValueChanged, which redraws the input and slider and then runs onChange. Handlers
 * are attached in OnEnable and detached in OnDisable, so the widgets drive nothing while the
 * component is disabled.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UISliderCombo : MonoBehaviour {
	[SerializeField] private UIInput input;
	[SerializeField] private UIButton btnMinus;
	[SerializeField] private UIButton btnAdd;
	[SerializeField] private UISlider slider;
	[SerializeField] private UILabel lblMax;
	[SerializeField] private bool initializeOnStart;

	private int _val;
	[SerializeField] private int _max = 1;
	[SerializeField] private int _min;
	[SerializeField] private int _step = 1;

	/// <summary>
	/// Set while an update path writes the widgets, so that slider or input events raised by those
	/// writes return early instead of recomputing the value.
	/// </summary>
	private bool updating;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public int val {
		get { return _val; }
		private set { _val = value; }
	}

	public int max {
		get { return _max; }
		private set { _max = value; }
	}

	public int min {
		get { return _min; }
		private set { _min = value; }
	}

	public int step {
		get { return _step; }
		private set { _step = value; }
	}

	void OnEnable() {
		EventDelegate.Add(btnAdd.onClick, Add);
		EventDelegate.Add(btnMinus.onClick, Minus);
		EventDelegate.Add(input.onSubmit, UpdateFromUIInput);
		EventDelegate.Add(slider.onChange, UpdateFromSlider);
        slider.enabled = true;
	}

	void Start() {
		if (initializeOnStart) {
			Setup(_min, _max, _val, _step);
		}
	}

	void OnDisable() {
		EventDelegate.Remove(btnAdd.onClick, Add);
		EventDelegate.Remove(btnMinus.onClick, Minus);
		EventDelegate.Remove(input.onSubmit, UpdateFromUIInput);
		EventDelegate.Remove(slider.onChange, UpdateFromSlider);
        slider.enabled = false;
	}

	public void Add() {
		// Stops at the range ends: with min 0, max 10, step 3 and val 9, Add gives 10.
		val = Mathf.Clamp(val + step, min, max);
		OnValueChanged();
	}

	public void Minus() {
		val = Mathf.Clamp(val - step, min, max);
		OnValueChanged();
	}

	public void UpdateFromSlider() {
		if (updating) {
            return;
        }
        updating = true;
        // Maps slider position 0..1 onto min..max, rounding to the nearest integer; e.g. min 10,
        // max 30 and value 0.5 give 20.
        val = Mathf.RoundToInt(slider.value * (max - min)) + min;
        OnValueChanged();
        updating = false;
	}

	public void UpdateFromUIInput() {
		if (updating) {
            return;
        }
        updating = true;
		// Reads the text as OnValueChanged writes it, thousands separators included (e.g. "1,500").
		// If the text does not parse, _val becomes 0.
		int.TryParse(input.value, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out _val);
		// Clamps to min..max, then rounds down to a multiple of step; e.g. min 0, max 100, step 5
		// and typed 37 gives 35.
		_val = Mathf.FloorToInt((float)Mathf.Clamp(_val, min, max) / step) * step;
        OnValueChanged();
        updating = false;
	}

	private void OnValueChanged() {
		input.value = string.Format("{0:N0}", val);
		if (max > 0) {
			// Max(1, ...) keeps the divisor nonzero when min equals max.
			slider.value = ((float)val - min) / Mathf.Max(1, max - min);
		} else {
			slider.value = 0;
		}
		if (EventDelegate.IsValid(onChange)) {
			EventDelegate.Execute(onChange);
		}
	}

	public void Setup(int kMin, int kMax, int kVal, int kStep) {
		updating = true;
        min = kMin;
        max = kMax;
        val = kVal;
		step = kStep;
		// One slider stop per step across the range, both ends included: min 0, max 100 and step 5
		// give 21 stops.
		slider.numberOfSteps = (max - min) / step + 1;
        if (max > 0) {
			slider.value = ((float)val - min) / Mathf.Max(1, (max - min));
		} else {
			slider.value = 0;
		}
        input.value = string.Format("{0:N0}", val);
		if (lblMax != null) {
			lblMax.text = string.Format("{0:N0}", max);
		}
        updating = false;
	}

	public void Setup(int kMin, int kMax, int kVal) {
		Setup(kMin, kMax, kVal, 1);
	}
}
