/*
 * A small form that hosts one UltraGrid, exposed through the public grid field. The designer-style
 * InitializeComponent creates the grid and places it on the form.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

#pragma warning disable 108

namespace BeatDetectImport
{
    public class FakeForm : Form
    {
        private System.ComponentModel.IContainer components;
        public UltraGrid grid;

        public FakeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes designer components only when called with disposing true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            
            // grid
            grid.Cursor = Cursors.Default;
            grid.Location = new System.Drawing.Point(12, 12);
            grid.Name = "grid";
            grid.Size = new System.Drawing.Size(136, 142);
            grid.TabIndex = 0;
            grid.Text = "ultraGrid1";

            // FakeForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(163, 167);
            this.Controls.Add(grid);
            this.Name = "FakeForm";
            this.Text = "FakeForm";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
