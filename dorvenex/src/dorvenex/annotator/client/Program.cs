using System;
using System.Windows.Forms;
namespace dorvenex.annotator.client
{
    static class Program
    {
        /// <summary>
        /// Runs the Annotator on the database whose path is the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new AnnotatorForm(args[0]));
        }
    }
}
