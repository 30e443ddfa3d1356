// Stand-in for outside code (the control suite's embeddable editors), written from this project's callers.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Gives an editor the data type, display format and input mask of the values it edits.</summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		public virtual Type DataType { get { return typeof(string); } }
		public virtual string Format { get { return null; } }
		public virtual string MaskInput { get { return null; } }
	}

	/// <summary>Turns a value into the text shown and typed text back into a value.</summary>
	public abstract class EmbeddableEditorBase
	{
		private readonly EmbeddableEditorOwnerBase owner;

		protected EmbeddableEditorBase(EmbeddableEditorOwnerBase owner)
		{
			this.owner = owner;
		}

		public EmbeddableEditorOwnerBase DefaultOwner { get { return this.owner; } }

		public virtual string GetDisplayText(object value)
		{
			return value == null || value is DBNull ? string.Empty : value.ToString();
		}

		/// <summary>The value for typed text; throws FormatException when the text is not one.</summary>
		public virtual object ParseText(string text)
		{
			Type type = this.owner == null ? typeof(string) : this.owner.DataType;
			if (string.IsNullOrEmpty(text) && type != typeof(string))
				return DBNull.Value;
			return Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// An editor with a display format and an input mask: 'n' takes a digit, '-' allows a sign,
	/// '.' is the decimal point; other mask characters are literals not needed when typing.
	/// </summary>
	public class EditorWithMask : EmbeddableEditorBase
	{
		public EditorWithMask(EmbeddableEditorOwnerBase owner) : base(owner) { }

		public EditorWithMask() : base(null) { }

		public override string GetDisplayText(object value)
		{
			string format = this.DefaultOwner == null ? null : this.DefaultOwner.Format;
			if (value is IFormattable && !string.IsNullOrEmpty(format))
				return ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
			return base.GetDisplayText(value);
		}

		public override object ParseText(string text)
		{
			string mask = this.DefaultOwner == null ? null : this.DefaultOwner.MaskInput;
			Type type = this.DefaultOwner == null ? typeof(string) : this.DefaultOwner.DataType;
			if (string.IsNullOrEmpty(mask) || !IsNumeric(type))
				return base.ParseText(text);

			NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
			string point = nfi.NumberDecimalSeparator;
			// Keep the digits, the sign and the decimal point; drop literals such as currency
			// symbols, brackets, group separators and spaces.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (char.IsDigit(c) || c == '-' || string.CompareOrdinal(text, i, point, 0, point.Length) == 0)
					sb.Append(c);
			}
			string clean = sb.ToString();
			if (clean.Length == 0)
				return DBNull.Value;

			int maskPoint = mask.IndexOf('.');
			int maxInt = CountDigits(maskPoint < 0 ? mask : mask.Substring(0, maskPoint));
			int maxFrac = maskPoint < 0 ? 0 : CountDigits(mask.Substring(maskPoint + 1));
			string digits = clean.TrimStart('-');
			int textPoint = digits.IndexOf(point, StringComparison.Ordinal);
			int intDigits = textPoint < 0 ? digits.Length : textPoint;
			int fracDigits = textPoint < 0 ? 0 : digits.Length - textPoint - point.Length;
			if ((clean.StartsWith("-") && mask.IndexOf('-') < 0) || intDigits > maxInt || fracDigits > maxFrac)
				throw new FormatException("'" + text + "' does not fit the input mask '" + mask + "'.");

			decimal d = decimal.Parse(clean, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, nfi);
			return Convert.ChangeType(d, type, CultureInfo.CurrentCulture);
		}

		private static int CountDigits(string mask)
		{
			int n = 0;
			foreach (char c in mask)
				if (c == 'n' || c == '#' || c == '9') n++;
			return n;
		}

		private static bool IsNumeric(Type type)
		{
			return type == typeof(decimal) || type == typeof(double) || type == typeof(float) || type == typeof(int) || type == typeof(long) || type == typeof(short);
		}
	}

	/// <summary>A text element showing a value through an editor, for example a grid cell's text.</summary>
	public class EmbeddableUIElementBase : UIElement
	{
		public EmbeddableEditorBase Editor;
		public object Value;
		public AppearanceBase Appearance;

		public EmbeddableUIElementBase(UIElement parent, EmbeddableEditorBase editor, object value) : base(parent)
		{
			this.Editor = editor;
			this.Value = value;
		}

		public string Text
		{
			get { return this.Editor != null ? this.Editor.GetDisplayText(this.Value) : (this.Value == null || this.Value is DBNull ? string.Empty : this.Value.ToString()); }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.Appearance != null)
				this.Appearance.MergeData(ref appearance, ref requestedProps, null);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			AppearanceData d = drawParams.AppearanceData;
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
			if (d.TextHAlign == HAlign.Right) flags |= TextFormatFlags.Right;
			else if (d.TextHAlign == HAlign.Center) flags |= TextFormatFlags.HorizontalCenter;
			TextRenderer.DrawText(drawParams.Graphics, this.Text, d.Font ?? Control.DefaultFont, this.RectInsideBorders,
				d.ForeColor.IsEmpty ? SystemColors.WindowText : d.ForeColor, flags);
		}
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>The settings a DefaultEditorOwner gives its editor.</summary>
	public class DefaultEditorOwnerSettings
	{
		public Type DataType = typeof(string);
		public string Format;
		public string MaskInput;
	}

	public class DefaultEditorOwner : EmbeddableEditorOwnerBase
	{
		private readonly DefaultEditorOwnerSettings settings;

		public DefaultEditorOwner(DefaultEditorOwnerSettings settings)
		{
			this.settings = settings ?? new DefaultEditorOwnerSettings();
		}

		public DefaultEditorOwner() : this(null) { }

		public DefaultEditorOwnerSettings Settings { get { return this.settings; } }
		public override Type DataType { get { return this.settings.DataType; } }
		public override string Format { get { return this.settings.Format; } }
		public override string MaskInput { get { return this.settings.MaskInput; } }
	}
}
