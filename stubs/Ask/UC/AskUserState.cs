// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. One state of a state lamp: a value, its text and its colour.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Ask.UC
{
    /// <summary>
    /// A lamp state. As a string (the form FormBoot.resx holds): "value,text,colour", for example
    /// "0,OFF,Gray" or "1,ON,Lime". The text is everything between the first and the last comma;
    /// the colour is a colour name or #RRGGBB.
    /// </summary>
    [TypeConverter(typeof(AskUserStateConverter))]
    public class AskUserState
    {
        public int Value { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; }

        public AskUserState() { }

        public AskUserState(int value, string text, Color color)
        {
            Value = value;
            Text = text;
            Color = color;
        }

        public static AskUserState Parse(string s)
        {
            if (s == null) throw new ArgumentNullException(nameof(s));
            int first = s.IndexOf(',');
            int last = s.LastIndexOf(',');
            if (first < 0 || last == first)
                throw new FormatException("AskUserState must be \"value,text,colour\": " + s);
            int value = int.Parse(s.Substring(0, first).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            string text = s.Substring(first + 1, last - first - 1);
            Color color = ColorTranslator.FromHtml(s.Substring(last + 1).Trim());
            return new AskUserState(value, text, color);
        }

        public override string ToString()
        {
            string color = Color.IsNamedColor ? Color.Name : ColorTranslator.ToHtml(Color);
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", Value, Text, color);
        }
    }

    /// <summary>Converts AskUserState from and to its "value,text,colour" string.</summary>
    public class AskUserStateConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s) return AskUserState.Parse(s);
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is AskUserState st) return st.ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
