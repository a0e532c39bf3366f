/*
 * Holds per-layout display settings (colors, sound, click, icon) for a UIntPtr id. These are read
 * from and written to XML attributes, and the class draws a 16x16 bitmap for the layout.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace Settings95
{

    class cLayout
    {
        public int Click=0;
        public UIntPtr id = UIntPtr.Zero;
        /// <summary>
        /// Colors use Utils.Uint2Color order 0x00BBGGRR, so the defaults give white text on a blue
        /// background.
        /// </summary>
        public uint dwTextColor = 0xffffff;
        public uint dwBackColor = 0xff0000;
        public string strSound = "500";
        public string strIcon = "";

        public cLayout(UIntPtr id)
        {
            this.id = id;
        }
        public cLayout(XmlNode node)
        {
            id = XML.GetAttr(node, "id", UIntPtr.Zero);
            dwTextColor = XML.GetAttr(node, "textcolor", 0xffffffU);
            dwBackColor = XML.GetAttr(node, "backcolor", 0xff0000U);
            strSound = XML.GetAttr(node, "sound", "500");
            Click = XML.GetAttr(node, "click", 0);
            strIcon = XML.GetAttr(node, "icon", "");
        }
        public void Save(XmlElement node)
        {
            XML.SetAttr(node, "id", id);
            XML.SetAttr(node, "textcolor", dwTextColor);
            XML.SetAttr(node, "backcolor", dwBackColor);
            XML.SetAttr(node, "sound", strSound);
            // A positive Click is replaced before saving by strSound parsed as an integer, or by
            // 1000 when strSound is not a number. For example, Click 1 with strSound "500" saves
            // click 500. Zero or negative values are saved unchanged.
            if (Click > 0)
            {
                if (!int.TryParse(strSound, out Click))
                    Click = 1000;
            }
            XML.SetAttr(node, "click", Click);
            XML.SetAttr(node, "icon", strIcon);

        }
        /// <summary>
        /// The icon file named by strIcon is used when it loads; any failure falls through to
        /// drawing a bitmap.
        /// </summary>
        public Bitmap GetIcon()
        {
            // Если есть, грузим
            if (strIcon.Length > 0)
            {
                try
                {
                    using (Icon ic = new Icon(strIcon))
                        return ic.ToBitmap();
                }
                catch
                {

                }
            }

            // Генерируем
            Bitmap ret = new Bitmap(16, 16);
            using (Graphics gr = Graphics.FromImage(ret))
            {
                // The rectangle spans x from -0.5 to 17, so the centered text sits at x = 8.25.
                RectangleF rect = new RectangleF(-0.5f, 0, 17.5f, 16);

                // background
                using (SolidBrush back = new SolidBrush(Utils.Uint2Color(dwBackColor)))
                    gr.FillRectangle(back, rect);

                // text
                using (Font fnt = new Font("Arial", 7, FontStyle.Regular))
                using (StringFormat fmt = new StringFormat())
                using (SolidBrush fore = new SolidBrush(Utils.Uint2Color(dwTextColor)))
                {
                    fmt.Alignment = StringAlignment.Center;
                    fmt.LineAlignment = StringAlignment.Center;
                    // Takes the first two characters of the short locale name; the KOI-8
                    // pseudo-locale, for example, gives "KO".
                    string lang = Utils.GetLocaleInf(Utils.P2U(id), true);
                    lang = lang.Substring(0,2);
                    gr.DrawString(lang, fnt, fore, rect, fmt);
                }
            }
            return ret;
        }
    }
}
