using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Modal results of a case: per mode its period, frequencies, eigenvalue, modal mass and
    /// stiffness, participation factors and ratios, and its shape at the nodes.
    /// </summary>
    public class ResultSetModalFreq : ResultSet
    {
        public List<int> mModes = new List<int>();
        public List<double> mPeriods = new List<double>(), mFreqs = new List<double>(), mCircFreqs = new List<double>(), mEigens = new List<double>();
        public List<double> mModalMass = new List<double>(), mModalStiff = new List<double>();
        public List<Vector3d> mTranslationParticipationFactors = new List<Vector3d>(), mRotationParticipationFactors = new List<Vector3d>();
        public List<Vector3d> mTranslationMassParticipatingRatios = new List<Vector3d>(), mTranslationMassAccumulativeParticipatingRatios = new List<Vector3d>();
        public List<Vector3d> mRotationMassParticipatingRatios = new List<Vector3d>(), mRotationMassAccumalativeParticipatingRatios = new List<Vector3d>();
        public List<List<Point3d>> mModeShapes = new List<List<Point3d>>();

        public ResultSetModalFreq() { }
    }
}
