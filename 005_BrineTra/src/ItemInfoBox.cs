/*
 * A UserControl that builds a set of IIRect child areas, each with a preset height, and pushes
 * four settings down to them. The ScaleValue, ScaleEnable, IIB_Display and IIB_Preview setters
 * first store the value, then loop over Controls copying it into each child. Those loops cast
 * every child to IIRect, so adding any other kind of control to this box would make them throw
 * InvalidCastException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrineTra
{
    public class ItemInfoBox : UserControl
    {
        private readonly MDIParent1 MDP;
        private readonly IIRect iirRef;
        private const int DefaultDescriptionHeight = 300;

        private bool scaleEnable;
        public bool ShowSpecial;
        private bool iIB_Display;
        private bool iIB_Preview;
        public string ItemInfoFormat = "Tall";
        public IIRect iir_NetLogo;
        public IIRect iir_Item;
        public IIRect iir_Description;
        public IIRect iir_ListHeader;
        public IIRect iir_List;
        public IIRect iir_MediumHeader;
        public IIRect iir_MediumPrice;
        public IIRect iir_LargeHeader;
        public IIRect iir_LargePrice;
        public IIRect iir_Increments1;
        public IIRect iir_Increments2;
        public IIRect iir_BottomMessage;
        private double scaleValue = 1;

        public ItemInfoBox(MDIParent1 f)
        {
            // The child areas are created only after MDP is stored, because CreateItemRectangles
            // reads MDP.island for each one.
            InitializeComponent();
            MDP = f;
            // A reference area with id "Ref" that is never added to Controls, so the broadcasting
            // setters do not reach it.
            iirRef = new IIRect(this, "Ref", MDP.island);
            CreateItemRectangles();
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // ItemInfoBox
            this.Name = "ItemInfoBox";
            this.Load += new System.EventHandler(this.ItemInfoBox_Load);
            this.ResumeLayout(false);

        }
        private void InitializeBox()
        {

        }

        private void CreateItemRectangles()
        {
            // Layout is suspended while the children are added, so the control is not laid out
            // again after each Add.
            SuspendLayout();
            //iir_NetLogo
            iir_NetLogo = new IIRect(this, "NetLogo", MDP.island);
            // The NetLogo area starts at height 0 and takes no space until something resizes it.
            iir_NetLogo.Height = 0;
            Controls.Add(iir_NetLogo);

            //iir_Item
            iir_Item = new IIRect(this, "Item", MDP.island);
            iir_Item.Height = 29;
            Controls.Add(iir_Item);

            //iir_Description
            iir_Description = new IIRect(this, "Description", MDP.island);
            iir_Description.Height = ItemInfoBox.DefaultDescriptionHeight;
            // Setting Near differs from the default Center, so the Sa_a setter also marks this
            // area's dchg flag. Vertical alignment is set to Near on the same StringFormat.
            iir_Description.Sa_a = StringAlignment.Near;
            iir_Description.Sf.LineAlignment = StringAlignment.Near;
            Controls.Add(iir_Description);
            //iir_ListHeader
            iir_ListHeader = new IIRect(this, "List Header", MDP.island);
            iir_ListHeader.Height = 18;
            Controls.Add(iir_ListHeader);
            //iir_List
            iir_List = new IIRect(this, "List", MDP.island);
            iir_List.Height = 18;
            Controls.Add(iir_List);
            //iir_MediumHeader
            iir_MediumHeader = new IIRect(this, "Medium Header", MDP.island);
            iir_MediumHeader.Height = 18;
            Controls.Add(iir_MediumHeader);
            //iir_MediumPrice
            iir_MediumPrice = new IIRect(this, "Medium Price", MDP.island);
            iir_MediumPrice.Height = 18;
            Controls.Add(iir_MediumPrice);
            //iir_LargeHeader
            iir_LargeHeader = new IIRect(this, "Large Header", MDP.island);
            iir_LargeHeader.Height = 21;
            Controls.Add(iir_LargeHeader);

            //iir_LargePrice
            iir_LargePrice = new IIRect(this, "Large Price", MDP.island);
            iir_LargePrice.Height = 26;
            Controls.Add(iir_LargePrice);

            //iir_Increments1
            iir_Increments1 = new IIRect(this, "Increments1", MDP.island);
            iir_Increments1.Height = 20;
            Controls.Add(iir_Increments1);

            ResumeLayout(false);


            Controls.Add(iir_LargePrice);
            //iir_Increments2
            iir_Increments2 = new IIRect(this, "Increments2", MDP.island);
            iir_Increments2.Height = 20;
            Controls.Add(iir_Increments2);

            ResumeLayout(false);


        }

        public double ScaleValue
        {
            get
            {
                return scaleValue;
            }
            set
            {

                // The value is stored before the loop. A child added later keeps its own default
                // of 1 until this property is set again.
                scaleValue = value;

                foreach (IIRect c in Controls)
                {
                    c.ScaleValue = scaleValue;
                }

            }
        }

        public bool ScaleEnable
        {
            get
            {
                return scaleEnable;
            }
            set
            {

                // The same store-then-broadcast pattern as ScaleValue: each child's flag is
                // overwritten, whatever it held before.
                scaleEnable = value;

                foreach (IIRect c in Controls)
                {
                    c.ScaleEnable = scaleEnable;
                }

            }
        }

        public bool IIB_Display
        {
            get { return iIB_Display; }
            set
            {
                iIB_Display = value;
                foreach (IIRect c in Controls)
                {
                    c.IIB_Display = iIB_Display;
                }

            }
        }

        public bool IIB_Preview
        {
            get { return iIB_Preview; }
            set
            {
                iIB_Preview = value;
                foreach (IIRect c in Controls)
                {
                    c.IIB_Preview = iIB_Preview;
                }

            }
        }
        private void ItemInfoBox_Load(object sender, EventArgs e)
        {

        }

    }
}
