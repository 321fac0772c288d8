/*
 * Shows a tabbed Eto dialog that edits the import and drawing flags in the shared
 * StructureModel.DocOptions. The constructor creates DocOptions if it is missing, loads every
 * check box from it, and lays the boxes out on the Global, Nodes and 3d Members tabs. Parent check
 * boxes enable or disable their indented child options through change handlers. OK closes with
 * true and writes every box back into DocOptions; Cancel closes with false and leaves DocOptions
 * as it was.
 */
using System;

using Rhino;
using Rhino.Collections;
using Rhino.Commands;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;
using ZenviNia.Structure;
using Eto.Forms;
using Eto.Drawing;

namespace ZenviNia.Structure
{
    public class InterpretOptions : Dialog<bool>
    {
        /// <summary>
        /// Each box maps to one DocOptions flag: it is loaded in the constructor and saved in
        /// GetOptions, so adding an option means changing both places.
        /// </summary>
        private CheckBox btnDel, btnMult, btnDrawnode, btnDrawDummyNodes, btnDrawHiddenNode, btnCLin, btnShowCLon3dLayer, btnDraw2DCL, btnShowDummy,
      btnDrawLines, btnDrawArea, btnDraw3d, btnDrawn3dbyLayer, btnExtrude2d, btnExtrudeArea, btnDrawMeshElements, btnDrawFaceCentre, btnSimpleProfiles;
        public InterpretOptions(bool fromFile)
        {
            btnDel = new CheckBox() { Text = "Delete Existing Model" };
            btnMult = new CheckBox() { Text = "Multiple Models" };
            btnDrawnode = new CheckBox() { Text = "Draw Node" };
            btnDrawDummyNodes = new CheckBox() { Text = "Dummy Nodes" };
            btnDrawHiddenNode = new CheckBox() { Text = "Draw Unused Nodes" };
            btnCLin = new CheckBox() { Text = "Draw Centreline" };
            btnShowCLon3dLayer = new CheckBox() { Text = "Centrelines on 3d Layer" };
            btnDraw2DCL = new CheckBox() { Text = "Draw 2d Centrelines" };
            btnShowDummy = new CheckBox() { Text = "Dummy Elements" };
            btnDrawLines = new CheckBox() { Text = "Draw Lines" };
            btnDrawArea = new CheckBox() { Text = "Draw Area Elements" };
            btnDraw3d = new CheckBox() { Text = "Draw 3D/Color by Group" };
            btnDrawn3dbyLayer = new CheckBox() { Text = "Draw 3D/Color by Layer" };
            btnExtrude2d = new CheckBox() { Text = "Extrude/Contour 2D" };
            btnExtrudeArea = new CheckBox() { Text = "Extrude/Contour Area" };
            btnDrawMeshElements = new CheckBox() { Text = "Draw Mesh Elements" };
            btnDrawFaceCentre = new CheckBox() { Text = "Draw Offset Face Centre" };
            btnSimpleProfiles = new CheckBox() { Text = "Draw Simple Profiles and Dummy Elements" };
            // An empty options object is created here so the reads below do not meet a null
            // DocOptions.
            if (StructureModel.DocOptions == null)
                StructureModel.DocOptions = new StructDocOptions("");
            Padding = new Padding(5);
            // Result stays false unless OK is used, so closing the window by any other means
            // reports false.
            Result = false;
            Title = "Model Import Options";
            this.Height = 600;
            this.Width = 1000;
            WindowStyle = WindowStyle.Default;
            Padding pd = new Padding(5, 10, 5, 5);
            Size size = new Size(5, 5);
            // Both buttons go through GetOptions; as DefaultButton and AbortButton they are also
            // triggered by Enter and Escape.
            DefaultButton = new Button { Text = "OK" };
            DefaultButton.Click += (sender, e) => GetOptions(true);
            AbortButton = new Button { Text = "Cancel" };
            AbortButton.Click += (sender, e) => GetOptions(false);
            TabControl tab = new TabControl();
            TabPage tabGlobal = new TabPage() { Text = "Global" };
            tab.Pages.Add(tabGlobal);
            btnDel.Checked = StructureModel.DocOptions.optDeleteExisting;
            btnMult.Checked = StructureModel.DocOptions.optMultipleModel;
            btnDrawnode.Checked = StructureModel.DocOptions.optDrawNodes;
            // The handler is attached after Checked is loaded, so it does not fire for the
            // starting value; toggleNode is called once below to apply the starting enabled state.
            btnDrawnode.CheckedChanged += toggleNode;
            btnDrawDummyNodes.Checked = StructureModel.DocOptions.optDrawDummyNodes;
            btnDrawHiddenNode.Checked = StructureModel.DocOptions.optDrawUnused;
            btnCLin.Checked = StructureModel.DocOptions.optDrawCL;
            btnCLin.CheckedChanged += toggleCL;
            btnShowCLon3dLayer.Checked = StructureModel.DocOptions.optDrawCLon3dLayer;
            btnDraw2DCL.Checked = StructureModel.DocOptions.optDraw2DCL;
            btnShowDummy.Checked = StructureModel.DocOptions.optDrawDummy;
            btnDrawLines.Checked = StructureModel.DocOptions.optDrawLines;
            btnDrawArea.Checked = StructureModel.DocOptions.optDrawArea;
            btnDraw3d.Checked = StructureModel.DocOptions.optDraw3D;
            btnDraw3d.CheckedChanged += toggle3d;
            btnDrawn3dbyLayer.Checked = StructureModel.DocOptions.optDraw3DbyLayer;
            btnExtrude2d.Checked = StructureModel.DocOptions.optExtrude2d;
            btnExtrudeArea.Checked = StructureModel.DocOptions.optExtrudeArea;
            btnDrawMeshElements.Checked = StructureModel.DocOptions.optDrawMeshElements;
            btnSimpleProfiles.Checked = StructureModel.DocOptions.optSimpleProfiles;
            // The box labelled Draw Offset Face Centre is stored in optContourLayers.
            btnDrawFaceCentre.Checked = StructureModel.DocOptions.optContourLayers;
            tabGlobal.Content = new TableLayout()
            {
                Padding = pd,
                Spacing = size,
                Rows = {
          new TableRow(new TableCell(btnDel)),
          new TableRow(new TableCell(btnMult)),
        }
            };
            TabPage tabNode = new TabPage() { Text = "Nodes" };
            tab.Pages.Add(tabNode);
            // An empty first cell indents each dependent option one column under the box that
            // controls it.
            tabNode.Content = new TableLayout()
            {
                Padding = pd,
                Spacing = size,
                Rows = {
          new TableRow(new TableCell(btnDrawnode)),
          new TableRow(new TableCell(null),new TableCell(btnDrawDummyNodes)),
          new TableRow(new TableCell(null),new TableCell(btnDrawHiddenNode)),

          new TableRow(new TableCell(btnCLin)),
          new TableRow(new TableCell(null),new TableCell(btnShowCLon3dLayer)),
          new TableRow(new TableCell(null),new TableCell(btnDraw2DCL)),
          new TableRow(new TableCell(null),new TableCell(btnShowDummy)),
          new TableRow(new TableCell(btnDrawLines)),
          new TableRow(new TableCell(btnDrawArea)),
        }
            };
            // These calls run once so the child boxes start disabled when their parent is
            // unchecked, because Checked was set above before the handlers were attached.
            toggleNode(btnDrawnode, null);
            toggleCL(btnCLin, null);
            TabPage tab3d = new TabPage() { Text = "3d Members" };
            tab.Pages.Add(tab3d);
            tab3d.Content = new TableLayout()
            {
                Padding = pd,
                Spacing = size,
                Rows = {
          new TableRow(new TableCell(btnDraw3d)),
          new TableRow(new TableCell(null),new TableCell(btnDrawn3dbyLayer)),
          new TableRow(new TableCell(null),new TableCell(btnExtrude2d)),
          new TableRow(new TableCell(null),new TableCell(btnExtrudeArea)),
          new TableRow(new TableCell(null),new TableCell(btnDrawMeshElements)),
          new TableRow(new TableCell(null),new TableCell(btnSimpleProfiles)),

          new TableRow(new TableCell(btnDrawFaceCentre)),
        }
            };
            // The tab area takes the dialog height minus 150, which is 450 with the 600 set above,
            // leaving room for the button row.
            TableLayout tl = new TableLayout()
			{
				Height = this.Height - 150,
				Padding = pd,
				Spacing = size,
				Rows = {
				  new TableRow(new TableCell(tab)),
				}
			};
			// The trailing null cell takes up the spare width, so OK and Cancel stay together at
			// the left.
			TableLayout controls = new TableLayout()
			{
				Padding = pd,
				Spacing = size,
				Rows = { new TableRow(new TableCell(DefaultButton), new TableCell(AbortButton), null) }
			};
			Content = new TableLayout()
			{
				Padding = new Padding(5),
				Spacing = new Size(5, 5),
				Rows = {
				  new TableRow(new TableCell(tl)),
				  new TableRow(new TableCell(controls)),
				}
			};
        }
        /// <summary>
        /// Enables the five 3D sub-options only while the 3D box is checked; a null Checked counts
        /// as unchecked because of the comparison with true.
        /// </summary>
        void toggle3d(object sender, EventArgs e)
        {
            if (sender is CheckBox cb)
            {
                bool enable = cb.Checked == true;
                btnDrawn3dbyLayer.Enabled = enable;
                btnExtrude2d.Enabled = enable;
                btnExtrudeArea.Enabled = enable;
                btnDrawMeshElements.Enabled = enable;
                btnSimpleProfiles.Enabled = enable;
            }
        }
        /// <summary>
        /// Follows the same pattern for the two node sub-options, which stay disabled while Draw
        /// Node is unchecked.
        /// </summary>
        void toggleNode(object sender, EventArgs e)
        {
            if (sender is CheckBox cb)
            {
                bool enable = cb.Checked == true;
                btnDrawHiddenNode.Enabled = enable;
                btnDrawDummyNodes.Enabled = enable;
            }
        }
        /// <summary>
        /// Follows the same pattern for the three centreline sub-options under Draw Centreline.
        /// </summary>
        void toggleCL(object sender, EventArgs e)
        {
            if (sender is CheckBox cb)
            {
                bool enable = cb.Checked == true;
                btnShowCLon3dLayer.Enabled = enable;
                btnDraw2DCL.Enabled = enable;
                btnShowDummy.Enabled = enable;
            }
        }
        /// <summary>
        /// Closes first, then copies the boxes into DocOptions only when the result is true; the
        /// controls still hold their values after Close. Checked.Value expects each box to hold
        /// true or false rather than null.
        /// </summary>
        private void GetOptions(bool result)
        {
            Close(result);
            if (result == true)
            {
                StructureModel.DocOptions.optDeleteExisting = btnDel.Checked.Value;
                StructureModel.DocOptions.optMultipleModel = btnMult.Checked.Value;
                StructureModel.DocOptions.optDrawNodes = btnDrawnode.Checked.Value;
                StructureModel.DocOptions.optDrawDummyNodes = btnDrawDummyNodes.Checked.Value;
                StructureModel.DocOptions.optDrawUnused = btnDrawHiddenNode.Checked.Value;
                StructureModel.DocOptions.optDrawCL = btnCLin.Checked.Value;
                StructureModel.DocOptions.optDrawCLon3dLayer = btnShowCLon3dLayer.Checked.Value;
                StructureModel.DocOptions.optDraw2DCL = btnDraw2DCL.Checked.Value;
                StructureModel.DocOptions.optDrawDummy = btnShowDummy.Checked.Value;
                StructureModel.DocOptions.optDrawLines = btnDrawLines.Checked.Value;
                StructureModel.DocOptions.optDrawArea = btnDrawArea.Checked.Value;
                StructureModel.DocOptions.optDraw3D = btnDraw3d.Checked.Value;
                StructureModel.DocOptions.optDraw3DbyLayer = btnDrawn3dbyLayer.Checked.Value;
                StructureModel.DocOptions.optExtrude2d = btnExtrude2d.Checked.Value;
                StructureModel.DocOptions.optExtrudeArea = btnExtrudeArea.Checked.Value;
                StructureModel.DocOptions.optDrawMeshElements = btnDrawMeshElements.Checked.Value;
                StructureModel.DocOptions.optSimpleProfiles = btnSimpleProfiles.Checked.Value;
                StructureModel.DocOptions.optContourLayers = btnDrawFaceCentre.Checked.Value;
            }
        }
    }
}
