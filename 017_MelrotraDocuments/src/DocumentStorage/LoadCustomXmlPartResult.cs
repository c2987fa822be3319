/*
 * Carries the outcome of loading a custom XML part: whether it was found and, only when it was,
 * its element. The constructor is private, so CreateLoaded and CreateNotLoaded are the only ways
 * to build one.
 */
using System;
using System.Xml.Linq;

namespace Melrotra.Documents.DocumentStorage
{
  public class LoadCustomXmlPartResult
  {
    private readonly XElement element;

    private LoadCustomXmlPartResult(XElement element, bool found)
    {
      this.element = element;
      Loaded = found;
    }

    public virtual bool Loaded { get; private set; }

    public virtual XElement Element
    {
      get
      {
        // Reading Element on a not-loaded result throws, so callers must check Loaded first.
        if (!Loaded)
        {
          throw new InvalidOperationException("Element is not available when CustomXmlPart could not be loaded.");
        }
        return element;
      }
    }

    public static LoadCustomXmlPartResult CreateLoaded(XElement element)
    {
      return new LoadCustomXmlPartResult(element, found: true);
    }

    public static LoadCustomXmlPartResult CreateNotLoaded()
    {
      return new LoadCustomXmlPartResult(null, found: false);
    }
  }
}
