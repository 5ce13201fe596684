/*
 * When the window loads it passes itself to CMain._item.run, and once the window has closed it
 * calls CMain._item.clear.
 */
using System;
using System.Windows.Forms;

namespace obvomex
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            CMain._item.run(this);
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            CMain._item.clear();
        }
    }
}
