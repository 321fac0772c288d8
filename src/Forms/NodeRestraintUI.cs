/*
 * Keeps a six-flag restraint in step with six check boxes. setArgs wraps a copy-constructed
 * restraint and ticks the boxes. Each box's handler rebuilds the value, replacing only its own
 * flag. getArgs returns the held wrapper itself, so a box toggled later also changes the object a
 * caller already has.
 */
using System;
using System.Windows.Forms;
using ZenviNia.Structure;
using SN = ZenviNia.Structure.StructNodeRestraint;
using GHR = ZenviNia.GH.Structure.GH_NodeRestraint;

namespace ZenviNia.Forms
{
    public partial class NodeRestraintUI : UserControl
    {
        /// <summary>
        /// Starts as a default wrapper, so getArgs returns an object even if setArgs was never
        /// called.
        /// </summary>
        internal GHR mArgs = new GHR();

        public NodeRestraintUI()
        {
            InitializeComponent();
        }
        internal GHR getArgs()
        {
            return mArgs;
        }
        internal void setArgs(GHR restraint)
        {
            // Setting Checked below raises CheckedChanged only when a box's state changes. The
            // handler reads the other flags from mArgs, which already holds the new restraint, so
            // the rebuilt value matches it.
            mArgs = new GHR(restraint);
            checkBox1.Checked = mArgs.Value.X;
            checkBox2.Checked = mArgs.Value.Y;
            checkBox3.Checked = mArgs.Value.Z;
            checkBox4.Checked = mArgs.Value.XX;
            checkBox5.Checked = mArgs.Value.YY;
            checkBox6.Checked = mArgs.Value.ZZ;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Every handler passes flags in the order X, Y, Z, XX, YY, ZZ, matching checkBox1 to
            // checkBox6.
            mArgs.Value = new SN(checkBox1.Checked, mArgs.Value.Y, mArgs.Value.Z, mArgs.Value.XX, mArgs.Value.YY, mArgs.Value.ZZ);
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            mArgs.Value = new SN(mArgs.Value.X, checkBox2.Checked, mArgs.Value.Z, mArgs.Value.XX, mArgs.Value.YY, mArgs.Value.ZZ);
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            mArgs.Value = new SN(mArgs.Value.X, mArgs.Value.Y, checkBox3.Checked, mArgs.Value.XX, mArgs.Value.YY, mArgs.Value.ZZ);
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            mArgs.Value = new SN(mArgs.Value.X, mArgs.Value.Y, mArgs.Value.Z, checkBox4.Checked, mArgs.Value.YY, mArgs.Value.ZZ);
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            mArgs.Value = new SN(mArgs.Value.X, mArgs.Value.Y, mArgs.Value.Z, mArgs.Value.XX, checkBox5.Checked, mArgs.Value.ZZ);
        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            mArgs.Value = new SN(mArgs.Value.X, mArgs.Value.Y, mArgs.Value.Z, mArgs.Value.XX, mArgs.Value.YY, checkBox6.Checked);
        }
    }
}
