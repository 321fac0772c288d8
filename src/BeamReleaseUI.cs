/*
 * A settings panel of six check boxes, each mirroring one of the six release flags (x, y, z, xx,
 * yy, zz) of the GH_ElemRelease held in mArgs. setArgs loads a release into the panel, and each
 * box's change handler rebuilds the StructElementRelease with only its own flag replaced. getArgs
 * hands back the current result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenviNia.GH;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia
{
  public class BeamReleaseUI : UserControl
  {
    private IContainer components = null;
    private CheckBox checkBox1;
    private CheckBox checkBox2;
    private CheckBox checkBox3;
    private CheckBox checkBox4;
    private CheckBox checkBox5;
    private CheckBox checkBox6;

    /// <summary>
    /// Holds the edited release. Handlers replace its Value rather than changing flags in place, so
    /// a caller holding this instance sees every later edit.
    /// </summary>
    internal GH_ElemRelease mArgs = new GH_ElemRelease();
    public BeamReleaseUI()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Returns the live instance, not a snapshot, so later ticks in the panel still reach it.
    /// </summary>
    internal GH_ElemRelease getArgs()
    {
      return mArgs;
    }

    internal void setArgs(GH_ElemRelease release)
    {
      // Wrapping the argument in a new GH_ElemRelease means the handlers below assign Value on
      // this panel's object, not on the caller's.
      mArgs = new GH_ElemRelease(release);
      // Setting Checked raises CheckedChanged when the state differs. The handler then rebuilds
      // Value from mArgs, which already holds these flags, so the stored release ends up
      // unchanged.
      checkBox1.Checked = mArgs.Value.x;
      checkBox2.Checked = mArgs.Value.y;
      checkBox3.Checked = mArgs.Value.z;
      checkBox4.Checked = mArgs.Value.xx;
      checkBox5.Checked = mArgs.Value.yy;
      checkBox6.Checked = mArgs.Value.zz;
    }
    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
      // Every handler follows this pattern: copy five flags from the current Value and take the
      // sixth from its box. Unticking box 1 on (true,true,true,false,false,false) gives
      // (false,true,true,false,false,false).
      mArgs.Value = new StructElementRelease(checkBox1.Checked, mArgs.Value.y, mArgs.Value.z, mArgs.Value.xx, mArgs.Value.yy, mArgs.Value.zz);
    }

    private void checkBox2_CheckedChanged(object sender, EventArgs e)
    {
      mArgs.Value = new StructElementRelease(mArgs.Value.x, checkBox2.Checked, mArgs.Value.z, mArgs.Value.xx, mArgs.Value.yy, mArgs.Value.zz);
    }

    private void checkBox3_CheckedChanged(object sender, EventArgs e)
    {
      mArgs.Value = new StructElementRelease(mArgs.Value.x, mArgs.Value.y, checkBox3.Checked, mArgs.Value.xx, mArgs.Value.yy, mArgs.Value.zz);
    }

    private void checkBox4_CheckedChanged(object sender, EventArgs e)
    {
      mArgs.Value = new StructElementRelease(mArgs.Value.x, mArgs.Value.y, mArgs.Value.z, checkBox4.Checked, mArgs.Value.yy, mArgs.Value.zz);
    }

    private void checkBox5_CheckedChanged(object sender, EventArgs e)
    {
      mArgs.Value = new StructElementRelease(mArgs.Value.x, mArgs.Value.y, mArgs.Value.z, mArgs.Value.xx, checkBox5.Checked, mArgs.Value.zz);
    }

    private void checkBox6_CheckedChanged(object sender, EventArgs e)
    {
      mArgs.Value = new StructElementRelease(mArgs.Value.x, mArgs.Value.y, mArgs.Value.z, mArgs.Value.xx, mArgs.Value.yy, checkBox6.Checked);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Handlers are attached here, so the constructor must run before setArgs for the boxes to
    /// write back. The boxes are stacked at x=18, about 21 to 23 pixels apart, in the 113×161
    /// panel.
    /// </summary>
    private void InitializeComponent()
    {
      this.checkBox1 = new CheckBox();
      this.checkBox2 = new CheckBox();
      this.checkBox3 = new CheckBox();
      this.checkBox4 = new CheckBox();
      this.checkBox5 = new CheckBox();
      this.checkBox6 = new CheckBox();
      this.SuspendLayout();
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Location = new Point(18, 16);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new Size(73, 17);
      this.checkBox1.TabIndex = 0;
      this.checkBox1.Text = "x Release";
      this.checkBox1.UseVisualStyleBackColor = true;
      this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
      // 
      // checkBox2
      // 
      this.checkBox2.AutoSize = true;
      this.checkBox2.Location = new Point(18, 37);
      this.checkBox2.Name = "checkBox2";
      this.checkBox2.Size = new Size(73, 17);
      this.checkBox2.TabIndex = 1;
      this.checkBox2.Text = "y Release";
      this.checkBox2.UseVisualStyleBackColor = true;
      this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
      // 
      // checkBox3
      // 
      this.checkBox3.AutoSize = true;
      this.checkBox3.Location = new Point(18, 60);
      this.checkBox3.Name = "checkBox3";
      this.checkBox3.Size = new Size(73, 17);
      this.checkBox3.TabIndex = 2;
      this.checkBox3.Text = "z Release";
      this.checkBox3.UseVisualStyleBackColor = true;
      this.checkBox3.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);
      // 
      // checkBox4
      // 
      this.checkBox4.AutoSize = true;
      this.checkBox4.Location = new Point(18, 83);
      this.checkBox4.Name = "checkBox4";
      this.checkBox4.Size = new Size(78, 17);
      this.checkBox4.TabIndex = 3;
      this.checkBox4.Text = "xx Release";
      this.checkBox4.UseVisualStyleBackColor = true;
      this.checkBox4.CheckedChanged += new EventHandler(this.checkBox4_CheckedChanged);
      // 
      // checkBox5
      // 
      this.checkBox5.AutoSize = true;
      this.checkBox5.Location = new Point(18, 106);
      this.checkBox5.Name = "checkBox5";
      this.checkBox5.Size = new Size(78, 17);
      this.checkBox5.TabIndex = 4;
      this.checkBox5.Text = "yy Release";
      this.checkBox5.UseVisualStyleBackColor = true;
      this.checkBox5.CheckedChanged += new EventHandler(this.checkBox5_CheckedChanged);
      // 
      // checkBox6
      // 
      this.checkBox6.AutoSize = true;
      this.checkBox6.Location = new Point(18, 129);
      this.checkBox6.Name = "checkBox6";
      this.checkBox6.Size = new Size(78, 17);
      this.checkBox6.TabIndex = 5;
      this.checkBox6.Text = "zz Release";
      this.checkBox6.UseVisualStyleBackColor = true;
      this.checkBox6.CheckedChanged += new EventHandler(this.checkBox6_CheckedChanged);
      // 
      // BeamReleaseUI
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.checkBox6);
      this.Controls.Add(this.checkBox5);
      this.Controls.Add(this.checkBox4);
      this.Controls.Add(this.checkBox3);
      this.Controls.Add(this.checkBox2);
      this.Controls.Add(this.checkBox1);
      this.Name = "BeamReleaseUI";
      this.Size = new Size(113, 161);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
