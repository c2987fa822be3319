/*
 * Wraps another value-callback modifier so that content control titles never exceed 64 characters.
 * Update hands the wrapped modifier a replacement callback. Whenever that modifier invokes it, the
 * original callback is evaluated, and any evaluated value longer than the limit is cut and logged
 * as a warning.
 */
using System;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.SectionFormats;
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping
{
    public class ContentControlTitleTruncatingModifier<TWrappedModifier> : IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier> where TWrappedModifier : IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier>
    {
        /// <summary>
        /// The ellipsis counts toward the limit, so its length is subtracted before cutting.
        /// </summary>
        private const string Ellipsis = "...";
        private const int MaximalTitleLength = 64;

        private readonly TWrappedModifier contentControlTitleModifier;
        private readonly ILogger logger;

        public ContentControlTitleTruncatingModifier( TWrappedModifier contentControlTitleModifier, ILogger logger )
        {
            this.contentControlTitleModifier = contentControlTitleModifier;
            this.logger = logger;
        }

        public void Update( NameDataEndpointIdentifier identifier, Func<SectionFormat, EvaluationResult> valueCallback )
        {
            contentControlTitleModifier.Update( identifier, sectionFormat => TruncateTitleCallback( valueCallback, sectionFormat ) );
        }

        private string TruncateTitleIfNecessary( string value )
        {
            // Example: a 70-character value keeps its first 61 characters plus the three-character
            // ellipsis, giving exactly 64. A 64-character value is returned unchanged.
            if ( value.Length <= MaximalTitleLength )
            {
                return value;
            }

            string truncatedValue = value.Substring( 0, MaximalTitleLength - Ellipsis.Length ) + Ellipsis;
            logger.LogShortenedContentControlTitle( value, truncatedValue );
            return truncatedValue;
        }

        private EvaluationResult TruncateTitleCallback( Func<SectionFormat, EvaluationResult> valueCallback, SectionFormat sectionFormat )
        {
            EvaluationResult evaluateResult = valueCallback( sectionFormat );

            // Results that were not evaluated are passed on as not evaluated, with no truncation
            // or logging.
            if ( !evaluateResult.Evaluated )
            {
                return EvaluationResult.CreateNotEvaluated();
            }

            return EvaluationResult.CreateEvaluated( TruncateTitleIfNecessary( evaluateResult.Value ) );
        }
    }
}
