/*
 * One process-wide dictionary of CachedItem values keyed by string; it is null until some caller
 * assigns it.
 */
using System.Collections.Generic;

namespace Melrotra.EdcServer.WindowsService;

public static class TemporaryDataHolder
{
    public static Dictionary<string,CachedItem> TemplateListGetResult { get; set; }
}
