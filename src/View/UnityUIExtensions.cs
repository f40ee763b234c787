using System;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.UI;

namespace View {
	/// <summary>
	/// Provides extension methods that help binding data changes to UnityEngine's UI.
	/// </summary>
	public static class UnityUIExtensions {
		/// <summary>
		/// Binds the Text value of UnityEngine.UI.Text to a view model's property assumed to be type of string.
		/// This keeps the UI in sync with your view model without you having to write and event handler.
		/// Here's a complete example:
		///		class HeartsViewModel : ViewModelBase {
		///			string _heartString;
		///			public string HeartString {
		///				get {
		///					return _heartString;
		///				}
		///				
		///				set {
		///					if (_heartString != value) {
		///						_heartString = value;
		///						NotifyPropertyChanged("HeartString");
		///					}
		///				}
		///			}
		///		}
		///		
		///		<Text name="hearts" />
		///	
		/// Normally, in order to display the value of HeartString on the Text you would have to do this:
		///		HeartsViewModel h = new HeartsViewModel();
		///		h.PropertyChanged += (sender, e) => {
		///			switch (e) {
		///				case "HeartString":
		///					hearts.text = h.HeartString;
		///					break;
		///			}
		///		};
		///	Using this you'd have to have a PropertyChanged for each property.
		///	Now using the binds it becomes much easier:
		///		HeartsViewModel h = new HeartsViewModel ();
		///		
		///		h.HeartString = "This sets the text as string";
		///		hearts.Bind(h, x => x.HeartString);
		///		
		///		h.HeartString = "And this changes the Text as well.";
		///	
		/// The Text object's value will always follow the HeartString value when notified.
		/// </summary>
		public static System.ComponentModel.PropertyChangedEventHandler Bind<TViewModel, TProperty>( this Text label,
		                                                                      TViewModel viewModel,
		                                                                      Expression<Func<TViewModel, TProperty>> propertyLambda,
		                                                                      bool localize = true )
			where TViewModel : ViewModel.BaseVM {
			// Only the lambda is checked; a null label or view model fails later with a
			// NullReferenceException when the text is set or the handler is added.
			if (propertyLambda == null)
				throw new ArgumentNullException("propertyLambda");

			// A body such as x => x.A.B still passes, but the handler compares only the last
			// member name and reads it from the view model itself.
			MemberExpression exp = propertyLambda.Body as MemberExpression;
			
			if (exp == null)
				throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.",
				                                          propertyLambda.ToString()));
			
			PropertyInfo propInfo = exp.Member as PropertyInfo;
			
			if (propInfo == null)
				throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.",
				                                          propertyLambda.ToString()));

			// The label is filled once at bind time, so it shows the current value before any
			// change is notified.
			object value = propInfo.GetValue(viewModel, null);
			// A null value leaves the label's previous text in place rather than clearing it.
			if (value != null) {
				if (localize)
					// Localize the value.
					label.text = Language.Has(value.ToString()) ? Language.Get(value.ToString()) : value.ToString();
				else
					label.text = value.ToString();
			}

			// The handler keeps label, view model and property alive while it stays subscribed.
			var handler = new System.ComponentModel.PropertyChangedEventHandler((sender, args) => {
				bool locarg = localize;
				// Notifications for other properties are ignored; only an exact, case-sensitive
				// name match refreshes the text.
				if (args.PropertyName == propInfo.Name) {
					var val = propInfo.GetValue(viewModel, null);
					if (val != null) {
						var valstr = val.ToString();
						if (locarg)
							// Localize the value.
							label.text = Language.Has(valstr) ? Language.Get(valstr) : valstr;
						else
							label.text = valstr;
					}
				}
			});
			
			// Each call adds a new subscription, so binding the same label twice updates it twice.
			viewModel.PropertyChanged += handler;
			// The handler is returned so the caller can remove it from PropertyChanged when the
			// label goes away.
			return handler;
		}
		
		public class Tuplet<T1,T2>
		{
			public readonly T1 Item1;
			public readonly T2 Item2;
			public Tuplet(T1 t1, T2 t2)
			{
				Item1 = t1;
				Item2 = t2;
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}
				Tuplet<T1, T2> t = obj as Tuplet<T1, T2>;
				if (t == (Tuplet<T1, T2>)null)
				{
					return false;
				}
				bool first = false;
				bool second = false;
				// Two nulls count as equal, a null and a non-null as unequal; a non-null item's
				// own Equals decides otherwise.
				if (Item1 != null && t.Item1 != null)
				{
					first = Item1.Equals(t.Item1);
				}
				else if (Item1 == null && t.Item1 == null)
				{
					first = true;
				}
				if (Item2 != null && t.Item2 != null)
				{
					second = Item2.Equals(t.Item2);
				}
				else if (Item2 == null && t.Item2 == null)
				{
					second = true;
				}
				return first && second;
			}

			public override int GetHashCode()
			{
				// XOR makes the hash order-blind: (a, b) and (b, a) hash alike, as does (x, x)
				// with (null, null), both giving 0.
				return (Item1 == null ? 0 : Item1.GetHashCode()) ^ (Item2 == null ? 0 : Item2.GetHashCode());
			}

			public bool Equals(Tuplet<T1, T2> tuple)
			{
				if (tuple == (Tuplet<T1, T2>)null)
				{
					return false;
				}
				bool first = false;
				bool second = false;
				if (Item1 != null && tuple.Item1 != null)
				{
					first = Item1.Equals(tuple.Item1);
				}
				else if (Item1 == null && tuple.Item1 == null)
				{
					first = true;
				}
				if (Item2 != null && tuple.Item2 != null)
				{
					second = Item2.Equals(tuple.Item2);
				}
				else if (Item2 == null && tuple.Item2 == null)
				{
					second = true;
				}
				return first && second;
			}

			public static bool operator == (Tuplet<T1, T2> a, Tuplet<T1, T2> b)
			{
				// If both are null, or both are same instance, return true.
				if (ReferenceEquals(a, b))
				{
					return true;
				}
				// If only one is null, return false.
				if ((object)a == null ^ (object)b == null)
				{
					return false;
				}
				// If both are null return true.
				if ((object)a == null && (object)b == null)
					return true;
				// Return true if the tuplets match.
				if (!a.Equals((Tuplet<T1, T2>)null) && !b.Equals((Tuplet<T1, T2>)null))
					return a.Equals(b);
				return a.Equals((Tuplet<T1, T2>)null) && b.Equals((Tuplet<T1, T2>)null);
			}

			public static bool operator != (Tuplet<T1, T2> a, Tuplet<T1, T2> b)
			{
				return !(a == b);
			}
		}
	}
}
