/*
 * Converts colors between RGB and HSV. The Color overload scales each channel to a 0–255 integer
 * before converting. The result has V scaled back to 0–1 and the hue mirrored as 360 minus the
 * computed angle. ConvertHsvToRgb takes h in degrees and s and v in 0–1, and it picks one of six
 * sectors from h/60.
 */
using System;
using UnityEngine;

public static class HSVUtil
{
	public static HsvColor ConvertRgbToHsv(Color color)
	{
		return ConvertRgbToHsv((int)(color.r * 255.0f), (int)(color.g * 255.0f), (int)(color.b * 255.0f));
	}

	public static HsvColor ConvertRgbToHsv(double r, double b, double g)
	{
		double delta, min;
		double h = 0, s, v;

		min = Math.Min(Math.Min(r, g), b);
		v = Math.Max(Math.Max(r, g), b);
		delta = v - min;

		if (v == 0.0)
			s = 0;
		else
			s = delta / v;

		// A gray color has zero saturation and gets hue 360, which the mirror on return turns into
		// H = 0.
		if (s == 0)
			h = 360.0;

		else
		{
			if (r == v)
				h = (g - b) / delta;
			else if (g == v)
				h = 2 + (b - r) / delta;
			else if (b == v)
				h = 4 + (r - g) / delta;

			h *= 60;

			if (h <= 0.0)
				h += 360;
		}
		// A computed angle of 90 is returned as H = 270.
		return new HsvColor(){ H=360-h,S=s,  V = v / 255 };
	}

	public static Color ConvertHsvToRgb(double h, double s, double v, float alpha)
	{
		double r = 0;
		double g = 0;
		double b = 0;

		if (s == 0)
		{
			r = v;
			g = v;
			b = v;
		}
		else
		{
			int i;
			double f, p, q, t;

			// For any other h, dividing by 60 gives the sector; h = 150 gives 2.5, so i = 2, f =
			// 0.5, and the result is r = p, g = v, b = t.
			if (h == 360)
				h = 0;
			else
				h = h / 60;

			i = (int)(h);
			f = h - i;

			p = v * (1 - s);
			q = v * (1 - (s * f));
			t = v * (1 - (s * (1 - f)));

			switch (i)
			{
				case 0:
					r = v;
					g = t;
					b = p;
					break;

				case 1:
					r = q;
					g = v;
					b = p;
					break;

				case 2:
					r = p;
					g = v;
					b = t;
					break;

				case 3:
					r = p;
					g = q;
					b = v;
					break;

				case 4:
					r = t;
					g = p;
					b = v;
					break;

				// This branch covers sector 5, from 300 up to 360 degrees.
				default:
					r = v;
					g = p;
					b = q;
					break;
			}
		}
		return new Color((float)r,(float)g,(float)b,alpha);
	}
}
