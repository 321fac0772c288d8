/*
 * Models the stages of a staged nonlinear static load case and writes one stage's operations to
 * SAP2000. A SAPStage holds an ordered list of SAPStageOperation records. updateCOM flattens that
 * list into parallel arrays with one slot per operation and sends them with SetStageData_2, under
 * a given load case name and stage number. Each operation stores an operation type, an object type
 * and an object name. Its remaining fields mean different things depending on the constructor
 * used: an age; a load type with a pattern and scale factor; or an object type with a section
 * name.
 */
using ZenviNia.Structure;
using SAP2000v1;
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    public class SAPStageOperation
    {
        public enum LoadType
        {
            Load,
            /// <summary>
            /// Load is 0 and Accel is 1; LOAD and LoadPattern are other names for Load.
            /// </summary>
            Accel, LOAD = Load, LoadPattern = Load,
        }
        /// <summary>
        /// An alias takes the value it names, so the eight distinct values run from Group 0 to
        /// Point 7, in the same order as ObjectTypeNames.
        /// </summary>
        public enum ObjectType
        {
            Group, GROUP = Group,
            Frame,
            Cable,
            Tendon,
            Area,
            Solid,
            Link,
            Point, FrameProperty = Frame,
        }
        // The program's names of the object kinds, by value: ToString may give an alias.
        internal static readonly string[] ObjectTypeNames = { "Group", "Frame", "Cable", "Tendon", "Area", "Solid", "Link", "Point" };
        internal string objectName;
        /// <summary>
        /// Holds Load or Accel for load operations, or an object type name for section change
        /// operations.
        /// </summary>
        internal string typeName;
        /// <summary>
        /// Holds the load pattern name, or the section name for section change operations.
        /// </summary>
        internal string patternName;
        public SAPStageOperationType mOperationType;
        internal SAPStageOperation.ObjectType objectType;
        internal double age;
        internal double scaleFactor;
        public SAPStageOperation()
        {
        }
        public SAPStageOperation(SAPStageOperationType opType, SAPStageOperation.ObjectType objtype, string objname, double age)
        {
            mOperationType = opType;
            objectType = objtype;
            objectName = objname;
            this.age = age;
            scaleFactor = 0;
            typeName = "";
            patternName = "";
        }
        /// <summary>
        /// pattern must not be null, since its m_Name is read; age is set to 0.
        /// </summary>
        public SAPStageOperation(SAPStageOperationType opType, SAPStageOperation.ObjectType objtype, string objname, SAPStageOperation.LoadType loadtype, SAPLoadPattern pattern, double sfactor)
        {
            mOperationType = opType;
            objectType = objtype;
            objectName = objname;
            typeName = loadtype == LoadType.Accel ? "Accel" : "Load";
            patternName = pattern.m_Name;
            scaleFactor = sfactor;
            age = 0;
        }
        /// <summary>
        /// framelinktype is stored as text in typeName, and updatesectionname is stored in
        /// patternName.
        /// </summary>
        public SAPStageOperation(SAPStageOperationType opType, SAPStageOperation.ObjectType objtype, string objname, SAPStageOperation.ObjectType framelinktype, string updatesectionname, double age)
        {
            mOperationType = opType;
            objectType = objtype;
            objectName = objname;
            typeName = framelinktype.ToString();
            patternName = updatesectionname;
            scaleFactor = 0;
            this.age = age;
        }
    }

    public class SAPStage : StructStage
    {
        internal double duration;
        internal bool output;
        internal string comment;
        internal System.Collections.Generic.List<SAPStageOperation> operations = new System.Collections.Generic.List<SAPStageOperation>();
        public SAPStage()
        {
        }
        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes to that list show up
        /// in the stage.
        /// </summary>
        public SAPStage(int id, string name, System.Collections.Generic.List<SAPStageOperation> operations, double duration, string comment, bool output)
            : base(id, name)
        {
            this.operations = operations;
            this.duration = duration;
            this.comment = comment;
            this.output = output;
        }
        /// <summary>
        /// With no operations, n1 is 0 and empty arrays are sent.
        /// </summary>
        public bool updateCOM(cSapModel model, string loadcasename, int stageNum)
        {
            int n1 = operations.Count;
            int[] i1 = new int[n1];
            string[] s1 = new string[n1], s2 = new string[n1], s3 = new string[n1], s4 = new string[n1];
            double[] d1 = new double[n1], d2 = new double[n1];
            for (int j = 0; j < operations.Count; ++j)
            {
                SAPStageOperation o = operations[j];
                SAPStageOperationType ct = o.mOperationType;
                int t = 1;
                // Change_Section_Properties_and_Age is sent as 11, and every other type as its
                // enum value plus one; for example, value 2 becomes 3.
                if (ct == SAPStageOperationType.Change_Section_Properties_and_Age)
                    t = 11;
                else
                    t = 1 + (int)ct;
                i1[j] = t;
                // Object type is sent by the program's name for it.
                s1[j] = SAPStageOperation.ObjectTypeNames[(int)o.objectType];
                s2[j] = o.objectName;
                d1[j] = o.age;
                s3[j] = o.typeName;
                s4[j] = o.patternName;
                d2[j] = o.scaleFactor;
            }
            // A nonzero return prints a message with mId and the load case name and gives false.
            if (model.LoadCases.StaticNonlinearStaged.SetStageData_2(loadcasename, stageNum, n1, ref i1, ref s1, ref s2, ref d1, ref s3, ref s4, ref d2) != 0)
            {
                ggBasic.printMessage(StringTable.sgk(4153) + mId.ToString() + StringTable.sgk(4203) + loadcasename);
                return false;
            }
            return true;
        }
    }
}
