using System;
using System.Windows.Forms;

namespace guie
{

  public class ErrorHandling
  {
    public ErrorHandling()
    {
    }
    /// <summary>
    /// Calls a the Error Message Box
    /// </summary>
    /// <param name="error">The Errormessage</param>
    public static void ReportError(string error)
    {
      // Shows a modal box with only an OK button, so the call blocks until the user dismisses it.
      MessageBox.Show(error, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }

  public class NotFoundException : Exception
  {
    public NotFoundException() {
    }
  }
}
