namespace Model {
	/// <summary>
	/// Shape of a CfgCurve. Linear = 0 is the curve of a new CfgCurve.
	/// </summary>
	public enum CurveType {
		Linear,
		Exponential,
		ArcTangent,
	}
}
