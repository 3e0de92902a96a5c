/*
 * Localizes a UI Text each frame its content changes. The current text, or a fixed key when useKey
 * is set, is looked up and written back. When no translation exists, it falls back to the current
 * text.
 */
using PrineRex.Strange;
using PrineRex.Utils.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Localization
{
	/// <summary>
	/// Add this script to any <c>Text</c> object to activate a localization for selected string.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class TextLocalization : TapView
	{
		[SerializeField] private bool useKey;
		[SerializeField, Conditional("useKey")] private string key;

		[Inject] private LocalizationModel localizationModel;

		private Text textField;
		private string lastHandledText;

		protected override void Awake()
		{
			this.textField = GetComponent<Text>();
			base.Awake();
		}

		private void Update()
		{
			Refresh();
		}

		private void Refresh()
		{
			if (this.Text != this.lastHandledText && this.localizationModel != null)
			{
				string target = this.useKey ? key : this.Text;
				this.Text = this.localizationModel.GetString(target, this.Text);
				// Remembering the written value stops the next frame from translating the already
				// translated text again.
				this.lastHandledText = this.Text;
			}
		}

		private string Text
		{
			get { return this.textField.text; }
			set { this.textField.text = value; }
		}
	}
}
