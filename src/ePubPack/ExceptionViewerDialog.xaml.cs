/*
 * Modal window that shows an exception. The constructor builds a header from an optional custom
 * line and the exception message, and exposes the full formatted exception through the bindable
 * ExceptionDetails property. Every static Show overload goes through ShowLogic, which builds the
 * window, shows it modally and reports whether it was closed through the accept button. The window
 * is its own binding source, so setting ExceptionDetails raises PropertyChanged for the markup.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ePubPack
{
    public partial class ExceptionViewerDialog : Window, INotifyPropertyChanged
    {
        public ExceptionViewerDialog(Exception ex, string customText, string buttonText, string windowTitle)
        {
            InitializeComponent();
            // DataContext is set before the null check. With a null exception, the text, button
            // and title keep what the markup defines.
            this.DataContext = this;

            if (ex == null)
                return;

            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(customText))
            {
                sb.AppendLine(customText);
                sb.AppendLine(string.Empty);
            }

            if (!string.IsNullOrWhiteSpace(ex.Message))
            {
                sb.AppendLine("Message:");
                sb.AppendLine(ex.Message);
                sb.AppendLine(string.Empty);
            }

            // The header ends with a Details: label and no newline; the formatted exception itself
            // is shown separately through ExceptionDetails.
            sb.Append("Details:");

            MessageText.Text = sb.ToString();
            ExceptionDetails = ExceptionToString(ex);

            // A blank buttonText falls back to OK.
            AcceptButton.Content = string.IsNullOrWhiteSpace(buttonText) ? "OK" : buttonText;

            if (!string.IsNullOrWhiteSpace(windowTitle))
                this.Title = windowTitle;
        }

        private string _ExceptionDetails = string.Empty;
        public string ExceptionDetails
        {
            get { return _ExceptionDetails; }
            private set
            {
                _ExceptionDetails = value;
                NotifyPropertyChanged_All();
            }
        }

        private void AcceptButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true closes the modal window and makes ShowDialog return
            // true.
            DialogResult = true;
        }

        #region Public Static Members

        public static bool Show(Exception ex)
        {
            return ShowLogic(ex, null, null, null);
        }

        public static bool Show(Exception ex, string customText)
        {
            return ShowLogic(ex, customText, null, null);
        }

        public static bool Show(Exception ex, string customText, string buttonText)
        {
            return ShowLogic(ex, customText, buttonText, null);
        }

        public static bool Show(Exception ex, string customText, string buttonText, string windowTitle)
        {
            return ShowLogic(ex, customText, buttonText, windowTitle);
        }

        #endregion

        private static bool ShowLogic(Exception ex, string customText, string buttonText, string windowTitle)
        {
            ExceptionViewerDialog exd = new ExceptionViewerDialog(ex, customText, buttonText, windowTitle);
            var result = exd.ShowDialog();

            // Closing the window any other way leaves the result not true, so Show returns false.
            if ((result == true) && (result.HasValue))
                return true;

            return false;
        }

        #region Utility

        /// <summary>
        /// Formats the exception and all inner exceptions for output.
        /// </summary>
        public static string ExceptionToString(Exception ex)
        {
            // Returns empty for null. When there is an inner exception, the result joins the outer
            // text, a blank line, an Inner exception: label and the inner exception's text.
            StringBuilder sb = new StringBuilder();

            if (ex == null)
                return string.Empty;

            if (ex.InnerException == null)
            {
                sb.Append(ex.ToString());
            }
            else
            {
                sb.AppendLine(ex.ToString());
                sb.AppendLine(string.Empty);
                sb.AppendLine("Inner exception:");
                sb.Append(ex.InnerException.ToString());
            }

            return sb.ToString();
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public void NotifyPropertyChanged_All()
        {
            NotifyPropertyChanged("ExceptionDetails");
        }

        #endregion
    }
}
