/*
 * Builds and rotates four-character connection codes used to pick sprites, and converts rotation
 * steps to degrees. Codes list N, E, S, W in that order, with '1' where a connection exists.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;

public static class GameplayViewUtils
{
	public static string GetConnectionsSpriteCodeFromList(List<Point2D> connections)
	{
		var template = new List<Point2D>();
		template.Add(Point2D.N);
		template.Add(Point2D.E);
		template.Add(Point2D.S);
		template.Add(Point2D.W);

		return FillSpriteCodeBasedOnDataAndTemplate(connections, template);
	}

	private static string FillSpriteCodeBasedOnDataAndTemplate(List<Point2D> data, List<Point2D> template)
	{
		string spriteCode = string.Empty;

		for (int i = 0; i < template.Count; i++)
		{
			// Each template direction gives one character, so {N, S} yields "1010"; entries
			// outside the template are ignored and duplicates count once.
			if (data.Contains(template[i]))
				spriteCode += '1';
			else
				spriteCode += '0';
		}

		return spriteCode;
	}

	public static string RotateSpriteCode(string code)
	{
		bool[] newCode = new bool[code.Length];

		for (int i = 0; i < code.Length; i++)
		{
			if (code[i] == '1')
			{
				// Each set bit moves one place forward and the last wraps to the front, so "1100"
				// becomes "0110": N and E turn into E and S.
				int nextPosition = (i + 1) % code.Length;
				newCode[nextPosition] = true;
			}
		}

		string spriteCode = string.Empty;
		for (int i = 0; i < newCode.Length; i++)
		{
			if (newCode[i])
				spriteCode += '1';
			else
				spriteCode += '0';
		}

		return spriteCode;
	}

	public static float GetRotationInDegrees(int rotation)
	{
		// The step is 360 divided by the number of DirectionTetra names; with four names it is 90,
		// and the sign is negated, so rotation 1 gives -90.
		float degreesPerRotation = 360f / System.Enum.GetNames(typeof(DirectionTetra)).Length;

		return rotation * -degreesPerRotation;
	}
}
