/*
 * Makes each token a new random GUID in its default 36-character hyphenated text form.
 */
using System;
using Melrotra.Dcml.Delivering.Download;

namespace Melrotra.EdcServer.WindowsService;

public class TokenGenerator : ITokenGenerator
{
    public string New()
    {
        return Guid.NewGuid().ToString();
    }
}
