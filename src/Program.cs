/*
 * Starts the application by setting up logging, checking the licence, and then running either
 * MultiConnectionForm or MainForm as the main window. Log.Instance gets three observers (file,
 * debug and splash); the splash one is unregistered before any main window runs, and the finally
 * block terminates the log however Main leaves. With no valid licence a LicenceForm is shown
 * modally. Cancel exits, any other result leads to one more licence check, and only a valid
 * licence reaches the window choice. That choice reads a single flag from the XML app config, with
 * true selecting the multi-connection window; MultiConnectionForm's Ctrl+M handler flips the same
 * flag.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using virtualsdt270.Logging;
using virtualsdt270.License;
using virtualsdt270.XML;

namespace virtualsdt270
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Declared outside the try so finally can terminate it; it stays null only if
            // Log.Instance itself throws.
            Log log = null;
            try
            {
                log = Log.Instance;

                // Every message logged from here on goes to all three observers: log.txt, debug
                // output and the splash logger.
                FileLogger flog = new FileLogger("log.txt");
                DebugLogger dl = new DebugLogger();
                SplashLogger sl = new SplashLogger();
                log.RegisterObserver(flog);
                log.RegisterObserver(dl);
                log.RegisterObserver(sl);

                Log.Instance.LogMsg("Starting application.", Log.Level.Verbose);

                Log.Instance.LogMsg("Checking licence information.", Log.Level.SplashMessage);
                LicenseLogic licenseLogic = new LicenseLogic();

                // Check the current licence in de license file
                Boolean tempValue = licenseLogic.CheckActiveLicence();

                // If a licence is not valid show the licence agreement and license form
                if (tempValue == false)
                {
                    Log.Instance.LogMsg("No valid software license.", Log.Level.Warning);

                    LicenceForm licenceForm = new LicenceForm();
                    // Three outcomes are told apart: Cancel ends the program, Ignore checks again
                    // without re-reading the licence file, and any other result re-reads the file
                    // before checking again.
                    DialogResult result = licenceForm.ShowDialog();

                    // Licence agreement declined
                    if (result == DialogResult.Cancel)
                    {
                        // No window is run on this path, so Main continues to finally and ends.
                        Thread.Sleep(1000);
                        log.UnregisterObserver(sl);
                        log.Terminate();
                        Application.Exit();
                    }
                    else
                    {
                        // Properly license form is being used, so check again if a licent is valid in the license file
                        if (result != DialogResult.Ignore)
                        {
                            // Re-read the license file again, seeing if a new valid license has been entered
                            licenseLogic.CheckForValidLicence();

                            // Check the license in the license file again
                            tempValue = licenseLogic.CheckActiveLicence();

                            // If on the second run there is still no valid license
                            if (tempValue == false)
                            {
                                // Shown when the licence is still not active after the licence
                                // file has been re-read.
                                System.Windows.Forms.MessageBox.Show("No valid software licence active.", "License warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Thread.Sleep(1000);
                                log.UnregisterObserver(sl);                                
                                log.Terminate();
                                Application.Exit();
                            }
                            // There is a valid license so start main window
                            else
                            {
                                try
                                {
                                    Thread.Sleep(1000);
                                    // After the pause the splash logger is dropped, so later
                                    // messages go only to the file and debug loggers.
                                    log.UnregisterObserver(sl);
                                    XMLAppConfig xmlAppConfig = new XMLAppConfig();
                                    Boolean singleMultiMode = false;

                                    xmlAppConfig.LoadAppConfigParameters(ref singleMultiMode);
                                    if (singleMultiMode == true)
                                    {
                                        // Application.Run blocks until the chosen window closes;
                                        // Main then reaches finally.
                                        Application.Run(new MultiConnectionForm());
                                    }
                                    else
                                    {
                                        Application.Run(new MainForm());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception from reading the config, or one escaping the
                                    // running window, lands here, and MainForm is run as a
                                    // fallback.
                                    Log.Instance.LogMsg("Exception reading application configuration (starting single mode): " + ex.Message, Log.Level.Warning);
                                    Application.Run(new MainForm());
                                }
                            }
                        }
                        // Licence is set to be ignored
                        else
                        {
                            // Check the license in the license file again
                            tempValue = licenseLogic.CheckActiveLicence();

                            // If a valid licence has not been entered
                            if (tempValue == false)
                            {
                                // Reached on the Ignore path when CheckActiveLicence still fails;
                                // unlike the other path, CheckForValidLicence was not called
                                // first.
                                System.Windows.Forms.MessageBox.Show("Invalid licence", "License warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Thread.Sleep(1000);
                                log.UnregisterObserver(sl);
                                log.Terminate();
                                Application.Exit();
                            }
                            // There is a valid license so start main window
                            else
                            {
                                try
                                {
                                    Thread.Sleep(1000);
                                    log.UnregisterObserver(sl);
                                    XMLAppConfig xmlAppConfig = new XMLAppConfig();
                                    Boolean singleMultiMode = false;

                                    xmlAppConfig.LoadAppConfigParameters(ref singleMultiMode);
                                    if (singleMultiMode == true)
                                    {
                                        Application.Run(new MultiConnectionForm());
                                    }
                                    else
                                    {
                                        Application.Run(new MainForm());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Instance.LogMsg("Exception reading application configuration (starting single mode): " + ex.Message, Log.Level.Warning);
                                    Application.Run(new MainForm());
                                }
                            }
                        }
                    }
                }
                // The is a valid license, start main window
                else
                {
                    // Reached when the licence is valid at the first check. Here the config read
                    // has no try of its own: an exception from it goes to the outer catch, is
                    // logged as Error, and no window runs.
                    Thread.Sleep(1000);
                    log.UnregisterObserver(sl);

                    XMLAppConfig xmlAppConfig = new XMLAppConfig();
                    Boolean singleMultiMode = false;

                    xmlAppConfig.LoadAppConfigParameters(ref singleMultiMode);
                    if (singleMultiMode == true)
                    {
                        Application.Run(new MultiConnectionForm());
                    }
                    else
                    {
                        Application.Run(new MainForm());
                    }
                }                
            }

            catch (Exception ex)
            {
                // Start-up errors are only logged; the log is still terminated in finally.
                Log.Instance.LogMsg("Exception during start: " + ex.Message, Log.Level.Error);
            }
            finally
            {
                if (log != null)
                    log.Terminate();
            }
        }
    }
}
