using System;
using System.Windows.Forms;

namespace taldavo
{
    /// <summary>
    /// Modal map window: a browser filling the form shows a map search for the address.
    /// </summary>
    public class gps : Form
    {
        public gps(string adres)
        {
            Text = adres;
            ClientSize = new System.Drawing.Size(800, 600);
            WebBrowser mapa = new WebBrowser();
            mapa.Dock = DockStyle.Fill;
            Controls.Add(mapa);
            mapa.Navigate("https://www.google.com/maps/search/" + Uri.EscapeDataString(adres));
        }
    }
}
