/*
 * Holds the text for one row of a stat list. The text comes from a VMBundle in the constructor or
 * from Create, and UpdateContent caps its length at maxLength.
 */
namespace ViewModel {
	[ViewModel(typeof(View.StatEntryView))]
	public class StatEntryVM : BaseVM {
		public class Parameters {
			public string text;
		}

		const int maxLength = 50;
		private string _text = "name";

		// Constructors

		public StatEntryVM(VMBundle parameterBundle = null) : base(null) {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		// Properties

		public string text {
			get { return _text; }
			set { SetProperty(ref _text, value, () => text); }
		}

		// Static methods

		public static StatEntryVM Create(string kText)
		{
			VMBundle bundle = new VMBundle();
			Parameters p = new Parameters(){
				text = kText,
			};
			bundle.Write(p);
			return CreateViewModel<StatEntryVM>(bundle);
		}

		// Methods

		public void UpdateContent(Parameters parameters)
		{
			// A text of 50 or more characters is cut to its first 50 plus "...", so even exactly
			// 50 characters becomes 53.
			text = parameters.text.Length < maxLength ? parameters.text : parameters.text.Substring(0, maxLength) + "...";
		}
	}
}
