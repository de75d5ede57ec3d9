/*
 * Hands out colors, brushes and pens for charts. Each one is either a light pseudo-random color or
 * a pick by index from a fixed ten-color list. The random colors come from one seeded generator
 * held by the instance, so every new instance repeats the same sequence.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Desmear.Fw.CHART
{
    public class PastelColor
    {
        /// <summary>
        /// Seeded with the constant 2, so the color sequence is the same each time an instance is
        /// made.
        /// </summary>
        private readonly Random _random;

        private List<Color> colors = new List<Color>
        {
            Color.Blue,
            Color.BlueViolet,
            Color.DeepPink,
            Color.DarkOrange,
            Color.Brown,
            Color.DarkOliveGreen,
            Color.Gold,
            Color.Indigo,
            Color.Green,
            Color.Orchid
        };

        /// <summary>
        /// 생성자
        /// </summary>
        public PastelColor()
        {
            _random = new Random(2);
        }

        public SolidBrush GetNextBrush()
        {
            return new SolidBrush(GetNext());
        }

        /// <summary>
        /// random color하면 색이 칙칙함. Pastel느낌을 guide 하자.
        /// </summary>
        public Color GetNext()
        {
            var randomBytes = new byte[3];
            // Next(128) yields 0..127, so each channel lands in 127..254 and the color stays
            // light.
            randomBytes[0] = Convert.ToByte(_random.Next(128) + 127);
            randomBytes[1] = Convert.ToByte(_random.Next(128) + 127);
            randomBytes[2] = Convert.ToByte(_random.Next(128) + 127);
            return Color.FromArgb(255, randomBytes[0], randomBytes[1], randomBytes[2]);
        }

        public SolidBrush GetSeqBrush(int i)
        {
            // Indexes past the end wrap around: i = 12 with ten colors gives 12 % 10 = 2, which is
            // DeepPink.
            if (colors.Count <= i)
                i = i % colors.Count;

            return new SolidBrush(colors[i]);
        }
        public Pen GetSeqPen(int i)
        {
            if (colors.Count <= i)
                i = i % colors.Count;

            return new Pen(colors[i]);
        }
    }
}
