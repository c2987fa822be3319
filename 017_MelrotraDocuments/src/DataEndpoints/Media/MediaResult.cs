/*
 * Outcome of a media lookup, which either carries file contents or records that nothing was found;
 * it is built only through the two factory methods.
 */
using System;

namespace Melrotra.Documents.DataEndpoints.Media {
	public class MediaResult {
		private readonly IO.File contents;

		private MediaResult(IO.File contents, bool found) {
			this.contents = contents;
			Found = found;
		}

		public virtual bool Found { get; private set; }

		/// <summary>
		/// Throws InvalidOperationException when Found is false, so callers check Found first.
		/// </summary>
		public virtual IO.File Contents {
			get {
				if (!Found) {
					throw new InvalidOperationException("No media contents found");
				}
				return contents;
			}
		}

		public static MediaResult CreateFound(IO.File contents) {
			return new MediaResult(contents, true);
		}

		public static MediaResult CreateNotFound() {
			return new MediaResult(null, false);
		}
	}
}
