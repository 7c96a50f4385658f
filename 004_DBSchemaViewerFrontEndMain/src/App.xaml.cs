using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Browser;
using DBSchemaViewer.Business.Controller;
using DBSchemaViewer.Business.Controller.IViews;

namespace DBSchemaViewer.FrontEnd.Main
{
	public partial class App : Application
    {
        #region Variables
		ControllerRunner _controller = new ControllerRunner();
		/// <summary>
		/// Property that Accesses the CurrentApplication instance of the controler running
		/// (the only controller is created in this file, but anyway Singleton is respected).
		/// </summary>
		public ControllerRunner Controller
		{
			get { return _controller; }
		}
        #endregion
		public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }
		#region ByDefaultDVSL-ItemTemplateCreations
		Page _mainPage;
		private void Application_Startup(object sender, StartupEventArgs e)
		{
            _mainPage = new Page();
            // Replaces the controller made at field initialization, so the view is registered only
            // on the instance Controller returns after startup.
            _controller = new ControllerRunner();
			Controller.AddView(_mainPage);
			this.RootVisual = _mainPage;
		}

        private void Application_Exit(object sender, EventArgs e)
        {
            
        }
		#endregion

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Escapes backslashes, swaps double quotes for single and turns line breaks into
                // \n so the text fits inside the double-quoted script literal.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
