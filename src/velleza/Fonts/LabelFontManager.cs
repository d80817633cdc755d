/*
 * Keeps the fonts used for labels in two Avalonia font collections registered with the global
 * FontManager: one filled from font files embedded in this assembly, one filled from fonts handed
 * in at run time. The constructor registers both collections and scans the embedded resources into
 * a catalog of family names, loading only the default family eagerly. Other built-in families load
 * on first request through ResolveFont. Each loaded family becomes a comma-separated FontFamily
 * chain that ends in built-in fallback families for other scripts and symbols, which load once.
 * Custom fonts keep their raw bytes so the custom collection can be rebuilt after an eviction, and
 * one lock guards both groups of dictionaries.
 */
using Avalonia.Media;
using Avalonia.Media.Fonts;
using Avalonia.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UtilsTorrizo;

namespace velleza.Fonts
{
    public sealed class LabelFontManager
    {
        /// <summary>
        /// These URI keys become the prefix of every family string built by
        /// CreateFamilyWithFallbacks, so a segment such as fonts:fenratia-label-builtin#Roboto
        /// names the collection to search.
        /// </summary>
        private const string BuiltInFontScheme = "fonts:fenratia-label-builtin";
        private const string CustomFontScheme = "fonts:fenratia-label-custom";

        private readonly DynamicFontCollection _builtInCollection;
        /// <summary>
        /// Checked both outside and inside the lock in EnsureFallbacksLoaded, and set only after
        /// every fallback entry has been added.
        /// </summary>
        private bool _fallbacksLoaded = false;
        private readonly Uri _customCollectionUri;
        /// <summary>
        /// Not readonly because ResetTemplateFonts and RebuildCustomCollection replace it with a
        /// fresh collection under the same URI.
        /// </summary>
        private DynamicFontCollection _customCollection;

        private static LabelFontManager _Current = null;
        public static LabelFontManager Current
        {
            get
            {
                // Created on first access, and that run of the constructor registers both
                // collections and loads the default family.
                if (_Current == null) { _Current = new LabelFontManager(); }
                return _Current;
            }
        }
        /// <summary>
        /// Guards loading and every custom mutation. Monitor locks are reentrant, and
        /// EnsureBuiltInFamilyLoaded relies on that when CreateFamilyWithFallbacks takes this lock
        /// again inside EnsureFallbacksLoaded.
        /// </summary>
        private readonly object _syncLock = new();

        // Built-in: keyed by HelperFont.FontMetadata.FamilyName
        private readonly Dictionary<string, List<string>> _discoveredBuiltInCatalog = new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _loadedBuiltInFamilies = new(StringComparer.OrdinalIgnoreCase);
        // Map catalog name → resolved GlyphTypeface name for URI consistency
        private readonly Dictionary<string, string> _catalogToResolvedName = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keyed by catalog name, while each stored chain is built from the resolved name found in
        /// _catalogToResolvedName.
        /// </summary>
        private readonly Dictionary<string, FontFamily> _builtInFontFamilies = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Gets one entry per keyword group, and an entry is null when no catalog family matched.
        /// CreateFamilyWithFallbacks skips those entries.
        /// </summary>
        private List<string> _fallbacks_list = new List<string>();
        // Custom: completely separate dictionaries so nothing can bleed across
        private readonly Dictionary<string, List<byte[]>> _customFontPayloads = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keyed by the family name that IngestCustomFont returned. ResolveFont reads this only for
        /// the custom_upload source.
        /// </summary>
        private readonly Dictionary<string, FontFamily> _customTemplateFonts = new(StringComparer.OrdinalIgnoreCase);

        private LabelFontManager()
        {
            Uri _builtInCollectionUri = new Uri(BuiltInFontScheme, UriKind.Absolute);
            _builtInCollection = new DynamicFontCollection(_builtInCollectionUri);
            FontManager.Current.AddFontCollection(_builtInCollection);


            _customCollectionUri = new Uri(CustomFontScheme, UriKind.Absolute);
            _customCollection = new DynamicFontCollection(_customCollectionUri);
            FontManager.Current.AddFontCollection(_customCollection);

            // Runs after _builtInCollection exists, because discovery ends by loading the default
            // family into that collection.
            DiscoverEmbeddedFontResources();
        }

        // Scan the assembly for embedded font resources and build the catalog.
        // No glyphs loaded yet — just names.
        private void DiscoverEmbeddedFontResources()
        {
            var assembly = typeof(LabelFontManager).Assembly;
            List<string> resourceList = new List<string>();
            // Keeps resource names that contain a .Fonts. segment and end in .ttf or .otf, in any
            // case. For example, a name like velleza.Fonts.Roboto-Bold.ttf passes.
            var fontResources = assembly.GetManifestResourceNames()
                .Where(static r => r.Contains(".Fonts.", StringComparison.OrdinalIgnoreCase))
                .Where(static r => r.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)
                                || r.EndsWith(".otf", StringComparison.OrdinalIgnoreCase))
                .ToList();
            foreach (var resourceName in fontResources)
            {
                using var stream = assembly.GetManifestResourceStream(resourceName);
                if (stream is null) { continue; }
                resourceList.Add(resourceName);
                HelperFont.FontMetadata? meta = HelperFont.fnLightInspectFont(stream);
                // Files whose inspection gives no family name stay out of the catalog, so they can
                // never be resolved as built-in fonts.
                if (meta is null || string.IsNullOrWhiteSpace(meta.FamilyName)) { continue; }
                string familyName = meta.FamilyName;
                // Several files of one family, such as regular and bold faces, are grouped under
                // one key so they load together later.
                if (!_discoveredBuiltInCatalog.TryGetValue(familyName, out var resourceNames))
                {
                    resourceNames = new List<string>();
                    _discoveredBuiltInCatalog[familyName] = resourceNames;
                }
                resourceNames.Add(resourceName);
            }

            // Load the default font eagerly so _catalogToResolvedName is populated
            // before any UI binding resolves the SelectedItem.
            EnsureBuiltInFamilyLoaded(HelperFont.DefaultFont);
        }

        private void EnsureFallbacksLoaded()
        {
            if (_fallbacksLoaded) { return; }
            lock (_syncLock)
            {
                // The second check stops a caller that waited on the lock from appending the whole
                // list a second time.
                if (_fallbacksLoaded) { return; }
                // Each call gives the resolved name of the first catalog family that contains a
                // keyword, or null. The order of these calls is the fallback order in every chain.
                _fallbacks_list.Add(LoadFallbackFamilyByKeyword("Noto Sans Arabic"));
                _fallbacks_list.Add(LoadFallbackFamilyByKeyword("Noto Sans Hebrew"));
                _fallbacks_list.Add(LoadFallbackFamilyByKeyword("Noto Sans Devanagari"));
                _fallbacks_list.Add(LoadFallbackFamilyByKeyword("Noto Sans Thai"));
                // Any one of the three keywords is enough for a match.
                _fallbacks_list.Add(LoadFallbackFamilyByKeyword("WenQuanYi", "微米黑", "Micro Hei"));
                _fallbacks_list.Add(LoadFallbackFamilyByKeyword("Noto Sans Symbols 2"));
                _fallbacks_list.Add(LoadFallbackFamilyByKeyword("Noto Emoji"));
                _fallbacksLoaded = true;
            }
        }

        /// <summary>
        /// Walks the catalog keys in dictionary order and tries each keyword in turn. The first
        /// family containing any keyword wins, so a catalog family "WenQuanYi Micro Hei" matches on
        /// the first keyword. It calls LoadBuiltInFamilyTypefaces and not
        /// EnsureBuiltInFamilyLoaded, so no chain is built for a fallback and
        /// CreateFamilyWithFallbacks is not entered again while the list is being filled.
        /// </summary>
        private string? LoadFallbackFamilyByKeyword(params string[] keywords)
        {
            string? bestMatch = null;
            foreach (var family in _discoveredBuiltInCatalog.Keys)
            {
                foreach (var keyword in keywords)
                {
                    if (family.Contains(keyword, StringComparison.OrdinalIgnoreCase))
                    {
                        bestMatch = family;
                        break;
                    }
                }
                if (bestMatch is not null) { break; }
            }
            if (bestMatch is null) { return null; }
            // Eagerly load the fallback family so Skia has glyphs registered
            // before any rendering begins
            return LoadBuiltInFamilyTypefaces(bestMatch);
        }



        // Generic helper — builds a fallback chain string for any primary family
        // Pass identifier of published custom font or built-in
        private FontFamily CreateFamilyWithFallbacks(string primaryFamilyName, Uri primaryCollectionUri)
        {
            EnsureFallbacksLoaded();
            // The primary segment always comes first, pointing at whichever collection the caller
            // passed.
            var fallbackSegments = new List<string>
            {
                $"{primaryCollectionUri}#{primaryFamilyName}"
            };
            _fallbacks_list.ForEach(
                    fallbackName =>
                    {
                        // Skips null entries and the primary family itself, so a fallback family
                        // resolved on its own is not listed twice. The Contains check also drops
                        // repeated segments.
                        if (!string.IsNullOrWhiteSpace(fallbackName) &&
                            !string.Equals(fallbackName, primaryFamilyName, StringComparison.OrdinalIgnoreCase))
                        {
                            var fallbackSegment = $"{_builtInCollection.Key}#{fallbackName}";
                            if (!fallbackSegments.Contains(fallbackSegment, StringComparer.OrdinalIgnoreCase))
                            {
                                fallbackSegments.Add(fallbackSegment);
                            }
                        }
                    }
                );
            // For example, a primary "Roboto" yields "fonts:fenratia-label-builtin#Roboto,
            // fonts:fenratia-label-builtin#Noto Sans Arabic, …". Fallbacks always point at the
            // built-in collection, even for a custom primary.
            return new FontFamily(string.Join(", ", fallbackSegments));
        }

        // Returns the resolved GlyphTypeface family name for a catalog name
        private string LoadBuiltInFamilyTypefaces(string familyName)
        {
            // If already resolved, skip
            if (_catalogToResolvedName.TryGetValue(familyName, out var alreadyResolved))
            {
                // Cached names return even when the earlier load added no file, so a failed load
                // is not retried.
                return alreadyResolved;
            }
            if (!_discoveredBuiltInCatalog.TryGetValue(familyName, out var resourceNames))
            {
                // Unknown names are not cached, so each later call does this catalog lookup again.
                return familyName; // not in catalog, return as-is
            }
            var assembly = typeof(LabelFontManager).Assembly;
            string? resolvedName = null;
            foreach (var resourceName in resourceNames)
            {
                using var stream = assembly.GetManifestResourceStream(resourceName);
                if (stream is null) { continue; }
                // Every file of the family is added, and the name from the first one accepted
                // becomes the resolved name.
                if (_builtInCollection.TryAddFont(stream, out var glyphFamilyName))
                {
                    resolvedName ??= glyphFamilyName;
                }
            }
            // Store mapping so future calls are no-ops
            var finalName = resolvedName ?? familyName;
            // Stored even when no file was accepted, in which case the catalog name itself is
            // cached and returned.
            _catalogToResolvedName[familyName] = finalName;
            _loadedBuiltInFamilies.Add(familyName);
            return finalName;
        }

        private void EnsureBuiltInFamilyLoaded(string familyName)
        {
            // Unlocked fast path, repeated under the lock before any loading.
            if (_builtInFontFamilies.ContainsKey(familyName)) { return; }
            lock (_syncLock)
            {
                if (_builtInFontFamilies.ContainsKey(familyName)) { return; }
                var resolvedFamilyName = LoadBuiltInFamilyTypefaces(familyName);
                // Built-in families use built-in collection URIs
                _builtInFontFamilies[familyName] = CreateFamilyWithFallbacks(resolvedFamilyName, _builtInCollection.Key);
            }
        }

        /// <summary>
        /// Only catalog names count, even if another name was stored in _builtInFontFamilies. A
        /// family already loaded is found by the TryGetValue inside the condition, which skips the
        /// load.
        /// </summary>
        private bool TryGetBuiltInFont(string familyName, out FontFamily? actualFamily)
        {
            actualFamily = null;
            // If it's in the catalog but not yet loaded, load it now on demand
            if (_discoveredBuiltInCatalog.ContainsKey(familyName) &&
                !_builtInFontFamilies.TryGetValue(familyName, out actualFamily))
            {
                EnsureBuiltInFamilyLoaded(familyName);
                // Read again because EnsureBuiltInFamilyLoaded stores the chain but does not
                // return it.
                _builtInFontFamilies.TryGetValue(familyName, out actualFamily);
            }
            return actualFamily is not null;
        }
        #region Custom Font Managment



        // Returns the real PostScript-resolved family name for chaining
        public string? IngestCustomFont(byte[] font_bytes)
        {
            // A read-only view over the caller's array, and no copy is made until the stream
            // overload runs.
            using var stream = new MemoryStream(font_bytes, writable: false);
            return IngestCustomFont(stream);
        }
        public string? IngestCustomFont(Stream font_stream)
        {
            lock (_syncLock)
            {
                // The bytes are needed twice, for inspection and for adding, and are then kept for
                // rebuilds. So the caller's stream is read to its end once and is not disposed
                // here.
                using var ms = new MemoryStream();
                font_stream.CopyTo(ms);
                var raw = ms.ToArray();
                string? metadata_family_name = null;
                using (var metaStream = new MemoryStream(raw, writable: false))
                {
                    // This name is only a backup for the case where the collection accepts the
                    // font but reports a blank name.
                    metadata_family_name = HelperFont.fnLightInspectFont(metaStream)?.FamilyName;
                }
                using var addStream = new MemoryStream(raw, writable: false);
                // A rejected font leaves every dictionary unchanged.
                if (!_customCollection.TryAddFont(addStream, out var resolvedFamilyName))
                {
                    return null;
                }
                var familyName = string.IsNullOrWhiteSpace(resolvedFamilyName)
                                 ? metadata_family_name
                                 : resolvedFamilyName;
                if (string.IsNullOrWhiteSpace(familyName))
                {
                    return null;
                }
                // A name that matches a built-in catalog family returns early, with no payload or
                // template stored. ResolveFont with the custom source then does not find it, and
                // GetCurrentCustomFontNames does not list it.
                if (_discoveredBuiltInCatalog.ContainsKey(familyName))
                {
                    return familyName;
                }

                // Faces of one family pile up in one list. Uploading the same file twice stores
                // two copies, and both are re-added on a rebuild.
                if (!_customFontPayloads.TryGetValue(familyName, out var payloads))
                {
                    payloads = new List<byte[]>();
                    _customFontPayloads[familyName] = payloads;
                }
                payloads.Add(raw);
                // The chain is rebuilt on every ingest and replaces the stored one, which has the
                // same content for the same name.
                _customTemplateFonts[familyName] = CreateFamilyWithFallbacks(
                    familyName,
                    _customCollection.Key);
                return familyName;
            }
        }

        public bool EvictCustomFont(string familyName)
        {
            if (string.IsNullOrWhiteSpace(familyName)) { return false; }
            // Trims spaces and quotes the same way ResolveFont does, so " 'My Font' " evicts the
            // family My Font. The dictionary match ignores case.
            familyName = familyName.Trim(' ', '"', '\'');
            lock (_syncLock)
            {
                // An unknown name returns false without touching the collection.
                if (!_customFontPayloads.Remove(familyName)) { return false; }
                _customTemplateFonts.Remove(familyName);
                // The remaining families are added again from their stored bytes. Their template
                // chains in _customTemplateFonts keep pointing at the same URI.
                RebuildCustomCollection();
                return true;
            }
        }


        public void ResetTemplateFonts()
        {
            lock (_syncLock)
            {
                // _builtInCollection and _builtInFontFamilies stay untouched here
                FontManager.Current.RemoveFontCollection(_customCollection.Key);

                _customCollection = new DynamicFontCollection(_customCollectionUri);
                FontManager.Current.AddFontCollection(_customCollection);

                // Clear CUSTOM dictionaries only
                _customFontPayloads.Clear();
                _customTemplateFonts.Clear();
            }
        }

        // Removes and re-registers only the custom collection
        private void RebuildCustomCollection()
        {
            // The new collection is registered only after it has been filled.
            FontManager.Current.RemoveFontCollection(_customCollection.Key);
            _customCollection = new DynamicFontCollection(_customCollectionUri);
            // Re-add remaining custom fonts by re-ingesting from payloads
            foreach (var (familyName, payloads) in _customFontPayloads)
            {
                foreach (var raw in payloads)
                {
                    using var addStream = new MemoryStream(raw, writable: false);
                    // The result is ignored. A payload that fails here stays stored and is tried
                    // again on the next rebuild.
                    _customCollection.TryAddFont(addStream, out _);
                }
            }

            FontManager.Current.AddFontCollection(_customCollection);
        }
        #endregion

        public FontFamily ResolveFont(string familyName, long font_source)
        {
            // For example, "\"Roboto\" " becomes Roboto, and null stays null.
            familyName = familyName?.Trim(' ', '"', '\'');

            if (string.IsNullOrWhiteSpace(familyName))
            {
                // A null or blank name falls back to the default family name.
                familyName = HelperFont.DefaultFont;
            }


            // font_source is compared with the numeric values of enFontSource, and each branch
            // searches only its own group of fonts.
            if (font_source == enFontSource.custom_upload.Degeri())
            {
                // Search CUSTOM dictionary only
                if (_customTemplateFonts.TryGetValue(familyName, out var custom_font))
                {
                    return custom_font;
                }
            }
            else if (font_source == enFontSource.built_in.Degeri())
            {
                // Search BUILT-IN dictionary only
                if (TryGetBuiltInFont(familyName, out var font))
                {
                    return font!;
                }
            }
            else if (font_source == enFontSource.system.Degeri())
            {
                // System names are passed straight to FontFamily with no lookup or fallback chain.
                return new FontFamily(familyName);
            }

            // Reached on a miss in the custom or built-in branch and for any other source value.
            // The plain default name is converted here, so this result has no collection prefix or
            // fallback chain.
            return HelperFont.DefaultFont;
        }
        public IEnumerable<string> GetBuiltInFontNames(bool include_hidden_from_ui = false)
        {
            // Always reads from the static catalog (no loading required)
            var names = _discoveredBuiltInCatalog.Keys.Select(uno => uno);
            if (!include_hidden_from_ui)
            {
                // Hides the two symbol and emoji fallback families unless the caller asks for
                // them.
                names = names
                    .Where(name =>
                        !name.Equals("Noto Emoji", StringComparison.OrdinalIgnoreCase) &&
                        !name.Equals("Noto Sans Symbols 2", StringComparison.OrdinalIgnoreCase));
            }
            // Sorted without regard to case, matching the comparer of the catalog.
            return names.OrderBy(n => n, StringComparer.OrdinalIgnoreCase);
        }
        public IEnumerable<string> GetCurrentCustomFontNames()
        {
            // Lists only families that got a template chain. Uploads that match a built-in name
            // are absent.
            return _customTemplateFonts.Keys.OrderBy(n => n, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A font collection with no listed families: Count is 0, enumeration is empty, and every
        /// glyph lookup reports failure.
        /// </summary>
        public class DynamicFontCollection : FontCollectionBase
        {
            public DynamicFontCollection(Uri key)
            {
                // A null key throws at once, so Key is always set.
                Key = key ?? throw new ArgumentNullException(nameof(key));
            }

            public override Uri Key { get; }

            // Avalonia 11.3 leaves these to the collection. It offers no public way to make a
            // typeface from a stream, so no font file is taken in: TryAddFont gives false and texts
            // fall back to the default font.
            public override int Count => 0;
            public override FontFamily this[int index] => throw new ArgumentOutOfRangeException(nameof(index));
            public override IEnumerator<FontFamily> GetEnumerator() => Enumerable.Empty<FontFamily>().GetEnumerator();
            public override void Initialize(IFontManagerImpl fontManager) { }

            public override bool TryGetGlyphTypeface(string familyName, FontStyle style, FontWeight weight, FontStretch stretch, out IGlyphTypeface? glyphTypeface)
            {
                glyphTypeface = null;
                return false;
            }

            bool TryAddGlyphTypeface(Stream fontStream, out IGlyphTypeface? glyph)
            {
                glyph = null;
                return false;
            }

            public bool TryAddFont(Stream fontStream, out string familyName)
            {
                // familyName is empty whenever the method returns false.
                familyName = string.Empty;
                if (TryAddGlyphTypeface(fontStream, out var glyph) && glyph is not null)
                {
                    familyName = glyph.FamilyName;
                    return true;
                }
                return false;
            }
            public bool TryAddFont(byte[] fontData, out string familyName)
            {
                using var ms = new MemoryStream(fontData, writable: false);
                // Wraps the array in a read-only stream and uses the stream overload.
                return TryAddFont(ms, out familyName);
            }
        }
    }
}
