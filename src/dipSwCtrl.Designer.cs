using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    partial class dipSwCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dipSwCtrl));
            this.lbDipTitle = new System.Windows.Forms.Label();
            this.lbON = new System.Windows.Forms.Label();
            this.imgList = new System.Windows.Forms.ImageList();
            this.pRotary = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // lbDipTitle
            // 
            this.lbDipTitle.Font = new Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbDipTitle.Location = new System.Drawing.Point(0, 0);
            this.lbDipTitle.Name = "lbDipTitle";
            this.lbDipTitle.Size = new System.Drawing.Size(69, 21);
            this.lbDipTitle.Text = "Dip Switch";
            // 
            // lbON
            // 
            this.lbON.BackColor = System.Drawing.Color.Red;
            this.lbON.Font = new Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbON.ForeColor = System.Drawing.Color.White;
            this.lbON.Location = new System.Drawing.Point(0, 415);
            this.lbON.Name = "lbON";
            this.lbON.Size = new System.Drawing.Size(26, 18);
            this.lbON.Text = "ON";
            // 
            // imgList
            // 
            this.imgList.ImageSize = new Size(64, 64);
            this.imgList.Images.Clear();
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            // 
            // pRotary
            // 
            this.pRotary.BackColor = System.Drawing.Color.Black;
            this.pRotary.Image = ((System.Drawing.Image)(resources.GetObject("pRotary.Image")));
            this.pRotary.Location = new System.Drawing.Point(0, 369);
            this.pRotary.Name = "pRotary";
            this.pRotary.Size = new System.Drawing.Size(64, 64);
            this.pRotary.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // dipSwCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Red;
            this.Controls.Add(this.pRotary);
            this.Controls.Add(this.lbON);
            this.Controls.Add(this.lbDipTitle);
            this.Name = "dipSwCtrl";
            this.Size = new System.Drawing.Size(64, 433);
            this.Click += new System.EventHandler(this.dipSwCtrl_Click);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
