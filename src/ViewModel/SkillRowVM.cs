namespace ViewModel
{
    /// <summary>
    /// One row of skill icons. The row is filled by its view from SkillIconVMs; the model only pairs with it.
    /// </summary>
    [ViewModel(typeof(View.SkillRowView))]
    public class SkillRowVM : BaseVM
    {
        public SkillRowVM(VMBundle parameterBundle = null) : base(null)
        {
        }
    }
}
