/*
 * Evaluates a configured growth curve at a given level, and inverts that curve to find the level
 * that reaches a target value. Each overload looks up a CfgCurve by string id through
 * RepositoryDao, returns the passed initial value when no curve is found, and picks one of three
 * formulas by curveType. The int and double overloads only convert the id, and in the int case
 * round the result up, before delegating to the string-id versions.
 */
using System;
using UnityEngine;
using Model;

namespace Service
{
	public class CurveService
	{
		public static double Get(string pCurveId, double initialValue, int level)
		{
			var curve = RepositoryDao<Model.Character.CfgCurve>.Get(pCurveId);

			// An unknown curve id yields initialValue unchanged, so callers get the base value
			// rather than zero.
			if(curve == null) { return initialValue; }

			// Stays 0 when curveType matches none of the three cases below.
			double val = 0;

			// Linear: floor(b*(level-1)/a) whole steps of size a, plus c and the initial value.
			// For example, a=5, b=3, c=0, level=4 and initial 10 give floor(9/5)=1, so the result
			// is 5+0+10=15. The lambda arguments are ignored; level and curve are captured.
			System.Func<int, double, double> linear = (baseGain, growth) => 
				(Mathf.FloorToInt((float)(curve.b * (level - 1) / curve.a)) * curve.a + curve.c) + initialValue;

			// Exponential: a*((level-1)/98)^2.5 divided by b, rounded up, then multiplied back by
			// b, so the result is always a multiple of b. At level 99 the base term is exactly a.
			// initialValue is not added on this path.
			System.Func<int, double, double> exp = (baseGain, growth) => 
				(Mathf.CeilToInt((float)((curve.a * System.Math.Pow((double)((level - 1) / 98f), 2.5)) / curve.b))) * curve.b;

			// Arc tangent: equals initialValue at level 1 and rises toward initialValue +
			// a*(pi/2)*(1-initialValue). Dividing (level-1) by 199 and multiplying by pi means
			// level 200 feeds pi into atan.
			System.Func<int, double, double> atan = (baseGain, growth) => 
				initialValue + curve.a * Mathf.Atan(((level - 1) / 199f * 3.1415926535897931f)) * (1 - initialValue);

			switch (curve.curveType)
			{
				case Model.CurveType.Linear: 
					val = linear(1, level); 
					break;
				case Model.CurveType.Exponential: 
					val = exp(1, level); 
					break;
				case Model.CurveType.ArcTangent: 
					val = atan(1, level); 
					break;
			}

			return val;
		}

		public static int Get(string pCurveId, int initialValue, int level) 
		{
			// Rounds the double result upward, so 12.1 becomes 13.
			return Mathf.CeilToInt((float)(Get (pCurveId, (double)initialValue, level)));
		}

		public static int Get(int pCurveId, int initialValue, int level)
		{
			return  Mathf.CeilToInt((float)Get (pCurveId.ToString(), (double)initialValue, level));
		}

		public static double Get(double pCurveId, double initalValue, int level)
		{
			var result = Get (Convert.ToInt32(pCurveId).ToString (), initalValue, level);
			return result;
		}

		/// <summary>
		/// Solves each curve formula for the level that produces the value exp, using the same a,
		/// b, c and initialValue as Get. The +1 in each formula undoes the level-1 offset, and
		/// FloorToInt truncates the result to a whole level.
		/// </summary>
		public static double GetInverse(string pCurveId, double initialValue, float exp)
		{
			var curve = RepositoryDao<Model.Character.CfgCurve>.Get(pCurveId);

			if(curve == null) { return initialValue; }

			int val = 0;

			System.Func<int, float, int> linear = (baseGain, target) => 
				UnityEngine.Mathf.FloorToInt((float)((target - curve.c - initialValue) / curve.b) + 1);

			System.Func<int, float, int> exp_ = (baseGain, target) => 
				Mathf.FloorToInt((float)(98 * System.Math.Pow(target / curve.a, 0.4) + 1));

			System.Func<int, float, int> atan = (baseGain, target) => 
				Mathf.FloorToInt(199 * Mathf.Tan((float)((target - initialValue) / (curve.a * (1 - initialValue)))) / Mathf.PI + 1);

			switch (curve.curveType)
			{
				case Model.CurveType.Linear: 
					val = linear(1, exp); 
					break;
				case Model.CurveType.Exponential: 
					val = exp_(1, exp); 
					break;
				case Model.CurveType.ArcTangent: 
					val = atan(1, exp); 
					break;
			}
			return val;
		}

		public static int GetInverse(string pCurveId, int initialValue, int exp) 
		{
			// The double overload already returns a whole level, so rounding up leaves it
			// unchanged.
			return Mathf.CeilToInt((float)(GetInverse (pCurveId, (double)initialValue, (float)exp)));
		}

		public static int GetInverse(int pCurveId, int initialValue, int exp)
		{
			return Mathf.CeilToInt((float)GetInverse(pCurveId.ToString(), (double)initialValue, (float)exp));
		}

		public static double GetInverse(double pCurveId, double initalValue, int exp)
		{
			return GetInverse(Convert.ToInt32(pCurveId).ToString(), initalValue, (float)exp);
		}
	}
}
