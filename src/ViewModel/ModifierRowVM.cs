/*
 * Row view model whose Parameters carry nothing; the constructor passes any bundle to
 * UpdateContent, which does nothing.
 */
using System.Linq.Expressions;

namespace ViewModel
{
	[ViewModel(typeof(View.ModifierRowView))]
	public class ModifierRowVM : BaseVM
	{
		public class Parameters
		{
		}
		
		public ModifierRowVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}
		
		public void UpdateContent(Parameters parameters)
		{
		}
	}
}
