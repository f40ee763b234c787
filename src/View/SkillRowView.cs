/*
 * Fills a row of SkillIconViews from an array of skill view models, or hides the row and empties
 * every icon when given null.
 */
namespace View
{
	using System.Collections.Generic;

	using UnityEngine;
	using ViewModel;

	[View("05_Prefabs/UI/Skill/Skill Row 10")]
	public class SkillRowView : UIView 
	{
		[SerializeField] private List<SkillIconView> skillIconViewList;

		public SkillRowVM viewModel
		{
			get { return (SkillRowVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		public void UpdateContent(SkillIconVM[] skillIconVMs)
		{
			gameObject.SetActive(skillIconVMs != null);
			for (int i = 0; i < skillIconViewList.Count; i++) 
			{
				// Icon i takes skillIconVMs[i], so a non-null array needs at least as many entries
				// as skillIconViewList; null entries empty their icons.
				skillIconViewList[i].ChangeVM((skillIconVMs != null) ? skillIconVMs[i] : null);
			}
		}
	}
}
