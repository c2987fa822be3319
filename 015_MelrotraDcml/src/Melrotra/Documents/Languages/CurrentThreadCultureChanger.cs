/*
 * Sets the current thread's formatting culture from a language whose string form is a numeric
 * LCID. A non-numeric value throws FormatException, and the UI culture is not changed.
 */
using System.Globalization;
using System.Threading;

namespace Melrotra.Documents.Languages
{
    public class CurrentThreadCultureChanger
    {
        public virtual void ChangeCulture(Melrotra.Languages.Language newCurrentThreadLanguage)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(int.Parse((string)newCurrentThreadLanguage));
        }
    }
}
