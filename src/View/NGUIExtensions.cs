/*
 * Extension methods that bind NGUI widgets to view model properties in two directions. Input
 * fields, slider combos and maps push values into the view model: each Bind builds an
 * EventDelegate callback that writes the widget's current value into the named property, adds it
 * to the widget's delegate list, and returns it so the caller can pass it to the matching Unbind.
 * Buttons, GameObjects, labels, sprites and textures pull values out of it: each Bind applies the
 * property's current value once, then subscribes a PropertyChanged handler that reapplies it
 * whenever that property is reported as changed. The returned handler is what the caller removes
 * from viewModel.PropertyChanged, since no Unbind here does that. Every property-based overload
 * resolves the property the same way, from a lambda whose body must be a direct property access.
 * Tuplet is a two-item pair with value equality.
 */
using ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

namespace View
{
public static class NGUIExtensions
{
	/// <summary>
	/// A null button is ignored, so nothing is attached and no error is raised.
	/// </summary>
	public static void Bind (this UIButton btn, EventDelegate.Callback cb)
	{
		if (btn != null) {
			EventDelegate.Add (btn.onClick, cb);
		}
	}
	/// <summary>
	/// Removal only works when given the same callback that Bind added, so keep the delegate you
	/// passed in or the one a Bind overload returned.
	/// </summary>
	public static void Unbind (this UIButton btn, EventDelegate.Callback cb)
	{
		if (btn != null) {
			EventDelegate.Remove (btn.onClick, cb);
		}
	}

	public static void Bind (this UIToggle tog, EventDelegate.Callback cb)
	{
		if (tog != null) {
			EventDelegate.Add (tog.onChange, cb);
		}
	}
	public static void Unbind (this UIToggle tog, EventDelegate.Callback cb)
	{
		if (tog != null) {
			EventDelegate.Remove (tog.onChange, cb);
		}
	}

	/// <summary>
	/// str picks the delegate list. "onChange" and "onSubmit" select their lists, and any other
	/// string, including null, falls to onChange, so Unbind must use a key that maps to the same
	/// list.
	/// </summary>
	public static void Bind (this UIInput input, string str, EventDelegate.Callback cb)
	{
		if (input != null) {
			switch (str) 
			{
			case "onChange":
				input.onChange.Bind (cb);
				break;
			case "onSubmit":
				input.onSubmit.Bind (cb);
				break;
			default:
				input.onChange.Bind (cb);
				break;
			}
		}
	}
	/// <summary>
	/// The callback copies input.value into the string property each time the chosen event fires.
	/// It reads the value at that moment, not at bind time. Return it and pass it to Unbind with
	/// the same str. With a null input the callback is still returned, but it is never attached.
	/// </summary>
	public static EventDelegate.Callback BindInput<TViewModel> (this UIInput input, string str, TViewModel viewModel, Expression<Func<TViewModel, string>> propertyLambda) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		// vm => vm.Name passes this check. vm => vm.GetName() has a method call as its body, so it
		// is rejected here.
		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		// A lambda that reads a field yields a FieldInfo, not a PropertyInfo, so it fails this
		// check.
		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		if (propInfo != null)
		{
			var callback = new EventDelegate.Callback(() => {
				// The empty array is the index list for a plain, non-indexed property. The
				// property needs a setter, and that is only checked by reflection when the event
				// fires.
				propInfo.SetValue(viewModel, input.value, new object[]{});
			});
			// Goes through the string-keyed overload above, so the same key chooses the list.
			input.Bind (str, callback);
			return callback;
		}

		return null;
	}
	/// <summary>
	/// Uses the same key-to-list mapping as the Bind above, so an unknown key removes from
	/// onChange.
	/// </summary>
	public static void Unbind (this UIInput input, string str, EventDelegate.Callback cb)
	{
		if (input != null) {
			switch (str) 
			{
			case "onChange":
				input.onChange.Unbind (cb);
				break;
			case "onSubmit":
				input.onSubmit.Unbind (cb);
				break;
			default:
				input.onChange.Unbind (cb);
				break;
			}
		}
	}

	/// <summary>
	/// A null slider is ignored, as in the button and toggle overloads.
	/// </summary>
	public static void Bind (this UISliderCombo slider, EventDelegate.Callback cb)
	{
		if (slider != null) {
			EventDelegate.Add (slider.onChange, cb);
		}
	}
	public static void Unbind (this UISliderCombo slider, EventDelegate.Callback cb)
	{
		if (slider != null) {
			EventDelegate.Remove (slider.onChange, cb);
		}
	}
	/// <summary>
	/// Writes the slider's val to the int property on every slider change, through convert when
	/// given, and then calls onChange when given.
	/// </summary>
	public static EventDelegate.Callback Bind<TViewModel> (this UISliderCombo input, TViewModel viewModel, Expression<Func<TViewModel, int>> propertyLambda, Func<int, int> convert = null, EventDelegate.Callback onChange = null) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		if (propInfo != null)
		{
			// Example: with convert x => x * 10 and val 3, the property receives 30. onChange runs
			// after the write, so it already sees the new property value.
			var callback = new EventDelegate.Callback(() => {
				propInfo.SetValue(viewModel, convert != null ? convert (input.val) : input.val, new object[]{});
				if (onChange != null) onChange ();
			});
			// Attached through the plain slider Bind. A null slider leaves the callback unattached
			// but still returned.
			input.Bind (callback);
			return callback;
		}

		return null;
	}
	public static EventDelegate.Callback Bind<TViewModel> (this UIMap map, TViewModel viewModel, Expression<Func<TViewModel, Vector2>> propertyLambda) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		if (propInfo != null)
		{
			// Copies map.lastClick into the Vector2 property on each onClick, reading it when the
			// click event runs.
			var callback = new EventDelegate.Callback(() => {
				propInfo.SetValue(viewModel, map.lastClick, new object[]{});
			});
			map.onClick.Bind (callback);
			return callback;
		}

		return null;
	}
	public static void Unbind (this UIMap map, EventDelegate.Callback cb)
	{
		if (map != null) {
			map.onClick.Unbind (cb);
		}
	}

	/// <summary>
	/// Shared helpers that the UIInput and UIMap overloads use to reach the widget's delegate lists
	/// directly.
	/// </summary>
	public static void Bind (this List<EventDelegate> list, EventDelegate.Callback cb)
	{
		EventDelegate.Add (list, cb);
	}
	public static void Unbind (this List<EventDelegate> list, EventDelegate.Callback cb)
	{
		EventDelegate.Remove (list, cb);
	}

	/// <summary>
	/// Sets isEnabled from the property once now, then again on each matching change. The value is
	/// cast to bool, so a non-bool property throws InvalidCastException, and a null value leaves
	/// the button as it is. The handler captures btn and viewModel until the caller removes it with
	/// viewModel.PropertyChanged -= handler.
	/// </summary>
	public static PropertyChangedEventHandler BindEnable<TViewModel,TProperty> (this UIButton btn, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		var value = propInfo.GetValue (viewModel, null);
		if (value != null) 
		{
			btn.isEnabled = (bool)value;
		}

		PropertyChangedEventHandler handler = (object sender, PropertyChangedEventArgs args) => {
			// Only an event whose PropertyName equals this property's name refreshes the button.
			// Any other name, including null or empty, leaves it unchanged.
			if (args.PropertyName == propInfo.Name) 
			{
				var newValue = propInfo.GetValue(viewModel, null);
				if (newValue != null) 
				{
					btn.isEnabled = (bool)newValue;
				}

			}
		};
		viewModel.PropertyChanged += handler;

		return handler;
	}

	/// <summary>
	/// Same pattern as BindEnable, except the bool drives obj.SetActive, which shows or hides the
	/// whole GameObject.
	/// </summary>
	public static PropertyChangedEventHandler Bind<TViewModel,TProperty> (this GameObject obj, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		var value = propInfo.GetValue (viewModel, null);
		if (value != null) 
		{
			obj.SetActive ((bool)value);
		}

		PropertyChangedEventHandler handler = (object sender, PropertyChangedEventArgs args) => {
			if (args.PropertyName == propInfo.Name) 
			{
				var newValue = propInfo.GetValue(viewModel, null);
				if (newValue != null) 
				{
					obj.SetActive ((bool)newValue);
				}

			}
		};
		viewModel.PropertyChanged += handler;

		return handler;
	}

	/// <summary>
	/// With localize set, a value that is a key in Language shows its translation, and any other
	/// value shows as its own text. For example, the value 5 shows "5" unless "5" is a key.
	/// With updateRegardless a null value is written too (as empty text) instead of being skipped.
	/// With usekeyPopTextWhenChange the label pops (scales up and back) when a change alters its text.
	/// </summary>
	public static PropertyChangedEventHandler Bind<TViewModel,TProperty> (this UILabel label, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda, bool localize = true, bool updateRegardless = false, bool usekeyPopTextWhenChange = false) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		// updateRegardless turns a null value into an empty string, so the label is written rather
		// than keeping its old text.
		var value = propInfo.GetValue (viewModel, null);
		if (value == null && updateRegardless)
			value = string.Empty;
		// Captured once at bind time. Every pop tweens back to this scale, even if the label's
		// scale is changed later.
		var labelScale = label.transform.localScale;
		if (value != null) 
		{
			if (localize) 
			{
				label.text = Language.Has (value.ToString ()) ? Language.Get (value.ToString ()) : value.ToString();
			}
			else 
			{
				label.text = value.ToString();
			}
		}

		PropertyChangedEventHandler handler = (object sender, PropertyChangedEventArgs args) => {
			var capturedLocalize = localize;
			if (args.PropertyName == propInfo.Name) 
			{
				var newValue = propInfo.GetValue(viewModel, null);
				if (newValue == null && updateRegardless)
					newValue = string.Empty;
				if (newValue != null) 
				{
					var str = newValue.ToString();
					// Recorded before the write, so the pop only happens when the shown text
					// really differs. Two events that produce the same text do not pop.
					var oldText = label.text;
					if (capturedLocalize) 
					{
						label.text = Language.Has (str) ? Language.Get (str) : str;
					} 
					else 
					{
						label.text = str;
					}
					if (usekeyPopTextWhenChange && label.text != oldText)
					{
						// Example: with labelScale (1,1,1), the label jumps to (1.2,1.2,1.2) and
						// tweens back to (1,1,1) over 0.2 seconds.
						label.transform.localScale = labelScale * 1.2f;
						TweenScale.Begin (label.gameObject, 0.2f, labelScale);
					}
				}

			}
		};
		viewModel.PropertyChanged += handler;

		return handler;
	}

	/// <summary>
	/// convert, when given, turns the value into the sprite name in place of the Language lookup;
	/// onChange, when given, runs after each change. updateRegardless writes a null value too, as
	/// an empty sprite name.
	/// </summary>
	public static PropertyChangedEventHandler Bind<TViewModel,TProperty> (this UISprite sprite, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda, bool updateRegardless = false, Func<TProperty, string> convert = null, EventDelegate.Callback onChange = null) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		// Branch order matters. A null value with updateRegardless clears the name before convert
		// is considered. Otherwise convert, when given, receives the raw value even when it is
		// null. The Language lookup is used only without convert and with a non-null value.
		var value = propInfo.GetValue (viewModel, null);
		if (value == null && updateRegardless)
			sprite.spriteName = string.Empty;
		else if (convert != null)
			sprite.spriteName = convert ((TProperty)value);
		else if (value != null) 
		{
			sprite.spriteName = Language.Has (value.ToString ()) ? Language.Get (value.ToString ()) : value.ToString();
		}

		PropertyChangedEventHandler handler = (object sender, PropertyChangedEventArgs args) => {
			if (args.PropertyName == propInfo.Name) 
			{
				var newValue = propInfo.GetValue(viewModel, null);
				if (newValue == null && updateRegardless)
					sprite.spriteName = string.Empty;
				else if (convert != null)
					sprite.spriteName = convert ((TProperty)newValue);
				else if (newValue != null) 
				{
					var str = newValue.ToString();
					sprite.spriteName = Language.Has (str) ? Language.Get (str) : str;
				}
				// Runs after every matching change, even when no branch wrote the sprite name. It
				// does not run for the initial value set at bind time.
				if (onChange != null)
					onChange ();

			}
		};
		viewModel.PropertyChanged += handler;

		return handler;
	}

	/// <summary>
	/// The property's text is used as a Resources path. Resources.Load returns null for a missing
	/// asset, which clears mainTexture. A loaded asset that is not a Texture fails the cast. A null
	/// texture or value skips the load, both here and in the handler.
	/// </summary>
	public static PropertyChangedEventHandler Bind<TViewModel,TProperty> (this UITexture texture, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda) where TViewModel:BaseVM
	{
		if (propertyLambda == null)
		{
			throw new ArgumentNullException ("propertyLambda");
		}

		var member = propertyLambda.Body as MemberExpression;
		if (member == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString ()));
		}

		var propInfo = member.Member as PropertyInfo;
		if (propInfo == null)
		{
			throw new ArgumentException (string.Format ("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString ()));
		}

		var value = propInfo.GetValue (viewModel, null);
		if (value != null && texture != null) 
		{
			texture.mainTexture = (Texture)Resources.Load (value.ToString ());
		}

		PropertyChangedEventHandler handler = (object sender, PropertyChangedEventArgs args) => {
			if (args.PropertyName == propInfo.Name) 
			{
				var newValue = propInfo.GetValue(viewModel, null);
				if (newValue != null && texture != null) 
				{
					var str = newValue.ToString();
					texture.mainTexture = (Texture)Resources.Load (str);
				}

			}
		};
		viewModel.PropertyChanged += handler;

		return handler;
	}
			
	/// <summary>
	/// Pair whose readonly fields fix which objects it holds. The objects themselves may still
	/// change, which would change its hash.
	/// </summary>
	public class Tuplet<T1,T2>
	{
		public readonly T1 Item1;
		public readonly T2 Item2;
			
		public Tuplet (T1 t1, T2 t2)
		{
			Item1 = t1;
			Item2 = t2;
		}
			
		/// <summary>
		/// Returns false for null or for an object of another type. Each item matches when both are
		/// non-null and Equals agrees, or when both are null. For example, ("a", null) equals ("a",
		/// null).
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			var typedObj = obj as Tuplet<T1,T2>;
			// This == null goes through the overloaded operator below. Its ReferenceEquals check
			// settles the null case without calling Equals.
			if (typedObj == (Tuplet<T1,T2>)null)
			{
				return false;
			}

			bool result1 = false;
			bool result2 = false;

			if (Item1 != null && typedObj.Item1 != null) 
			{
				result1 = Item1.Equals(typedObj.Item1);
			}
			else 
			{
				result1 = Item1 == null && typedObj.Item1 == null;
			}

			if (Item2 != null && typedObj.Item2 != null) 
			{
				result2 = Item2.Equals(typedObj.Item2);
			}
			else 
			{
				result2 = Item2 == null && typedObj.Item2 == null;
			}

			return result1 && result2;
		}
			
		/// <summary>
		/// XOR of the item hashes, with a null item counting as 0, so equal pairs get equal hashes.
		/// Swapped items collide: the int pairs (1,2) and (2,1) both hash to 3.
		/// </summary>
		public override int GetHashCode()
		{
			return (Item1 == null ? 0 : Item1.GetHashCode()) ^ (Item2 == null ? 0 : Item2.GetHashCode());
		}
			
		/// <summary>
		/// Typed overload with the same per-item rules. It skips the type check, and it is the one
		/// operator == ends up calling.
		/// </summary>
		public bool Equals(Tuplet<T1,T2> tuple)
		{
			if (tuple == (Tuplet<T1,T2>)null)
			{
				return false;
			}

			bool result1 = false;
			bool result2 = false;

			if (Item1 != null && tuple.Item1 != null) 
			{
				result1 = Item1.Equals(tuple.Item1);
			}
			else 
			{
				result1 = Item1 == null && tuple.Item1 == null;
			}

			if (Item2 != null && tuple.Item2 != null) 
			{
				result2 = Item2.Equals(tuple.Item2);
			}
			else 
			{
				result2 = Item2 == null && tuple.Item2 == null;
			}

			return result1 && result2;

		}
			
		/// <summary>
		/// The first check covers two nulls or the same instance, and the second covers one null.
		/// Past those both are non-null, so each nested comparison with null resolves through these
		/// same two checks, and a.Equals(b) reaches the typed Equals.
		/// </summary>
		public static bool operator == (Tuplet<T1,T2> a, Tuplet<T1,T2> b)
		{
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
			{
				return true;
			}
				
			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			if ((a == (Tuplet<T1,T2>)null) && (b == (Tuplet<T1,T2>)null))
			{
				return true;
			}

			if ((a != (Tuplet<T1,T2>)null) && (b != (Tuplet<T1,T2>)null))
			{
				return a.Equals(b);
			}
			if ((a == (Tuplet<T1,T2>)null) && (b == (Tuplet<T1,T2>)null))
			{
				return a.Equals(b);
			}
			return false;


		}
			
		/// <summary>
		/// Defined as the negation of ==, so the two always agree, including on nulls.
		/// </summary>
		public static bool operator != (Tuplet<T1,T2> a, Tuplet<T1,T2> b)
		{
			return !(a == b);
		}
	}
}
}
