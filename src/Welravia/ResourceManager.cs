/*
 * The game's resource access: localized texts and text styles from the GDE data for the current
 * Localization.Language, and assets (sprites by GDE key, prefabs, materials) through
 * Resources.Load, kept in caches that live as long as the CacheLifeTime they were loaded with.
 */
using System.Collections.Generic;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Welravia
{
    public class ResourceManager : AutoSingletonManager<ResourceManager>
    {
        /// <summary>
        /// How long a loaded asset stays cached, from shortest to longest: None is not cached, Temp until
        /// cleared by name, Scene until the next level change, World until the next world change, Game
        /// until the game returns to the menu, All for the whole run.
        /// </summary>
        public enum CacheLifeTime { None, Temp, Scene, World, Game, All }

        public const string DefaultLanguage = "en";

        private readonly Dictionary<CacheLifeTime, Dictionary<string, Object>> _caches = new Dictionary<CacheLifeTime, Dictionary<string, Object>>();

        /// <summary>
        /// Sets Localization.Language from the language the player chose (GDE User_Info), or else from
        /// the device language.
        /// </summary>
        public static void SetLanguage()
        {
            var userInfo = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_InfoData>(GDEItemKeys.User_Info_User);
            string language = userInfo != null ? userInfo.Language : null;
            if (string.IsNullOrEmpty(language))
            {
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.Korean: language = "kr"; break;
                    case SystemLanguage.Japanese: language = "jp"; break;
                    case SystemLanguage.German: language = "ge"; break;
                    case SystemLanguage.French: language = "fr"; break;
                    default: language = DefaultLanguage; break;
                }
            }
            Localization.Language = language;
        }

        /// <summary>The text of a Game_LocalizedText key in the current language.</summary>
        public static string GetLocalizedText(string gdeKey)
        {
            return Instance.GetLocalizedText(gdeKey, null);
        }

        /// <summary>
        /// The text of a Game_LocalizedText key in the given language (null: the current one). An empty
        /// entry falls back to English, and an unknown key gives the key itself.
        /// </summary>
        public string GetLocalizedText(string gdeKey, string language = null)
        {
            Dictionary<string, object> data;
            if (string.IsNullOrEmpty(gdeKey) || !TryGetData(gdeKey, out data))
            {
                Debug.LogWarning("Could not find localized text : " + gdeKey);
                return gdeKey;
            }
            string text;
            if (data.TryGetString(string.IsNullOrEmpty(language) ? Localization.Language : language, out text) && !string.IsNullOrEmpty(text))
            {
                return text;
            }
            return data.TryGetString(DefaultLanguage, out text) && !string.IsNullOrEmpty(text) ? text : gdeKey;
        }

        /// <summary>Applies the font and size of a Game_LocalizedTextStyle key.</summary>
        public void SetTextStyleFromLocalization(Text text, string styleKey)
        {
            Font font;
            float size;
            if (text != null && GetTextStyle(styleKey, out font, out size))
            {
                if (font != null) text.font = font;
                if (size > 0) text.fontSize = Mathf.RoundToInt(size);
            }
        }

        public void SetTextStyleFromLocalization(TMPro.TMP_Text text, string styleKey)
        {
            Font font;
            float size;
            if (text != null && GetTextStyle(styleKey, out font, out size) && size > 0)
            {
                text.fontSize = size;
            }
        }

        /// <summary>Applies a style chosen in the inspector for the current language.</summary>
        public static void SetTextStyleFromLocalization(Text text, TextLocalStyleForText style)
        {
            if (style.font != null) text.font = style.font;
            if (style.fontSize > 0) text.fontSize = style.fontSize;
            text.resizeTextForBestFit = style.bestfit;
        }

        private bool GetTextStyle(string styleKey, out Font font, out float size)
        {
            font = null;
            size = 0;
            Dictionary<string, object> data;
            if (string.IsNullOrEmpty(styleKey) || !TryGetData(styleKey, out data))
            {
                Debug.LogWarning("Could not find localized text style : " + styleKey);
                return false;
            }
            string fontName;
            if (data.TryGetString("fontName", out fontName) && !string.IsNullOrEmpty(fontName))
            {
                font = Load<Font>("Fonts/", fontName, CacheLifeTime.All);
            }
            data.TryGetFloat("fontSize", out size);
            return true;
        }

        /// <summary>The sprite at the Resources path that a Game_Sprite key names.</summary>
        public Sprite GetSpriteByGDEKey(string gdeKey, CacheLifeTime lifeTime = CacheLifeTime.None)
        {
            string path = GetSpritePath(gdeKey);
            return path == null ? null : Load<Sprite>(string.Empty, path, lifeTime);
        }

        /// <summary>The current language's version of a Game_Sprite, at its path with "_" and the language code appended.</summary>
        public Sprite GetLocalizedSpriteByGDEKey(string gdeKey, CacheLifeTime lifeTime)
        {
            string path = GetSpritePath(gdeKey);
            return path == null ? null : Load<Sprite>(string.Empty, path + "_" + Localization.Language, lifeTime);
        }

        private string GetSpritePath(string gdeKey)
        {
            Dictionary<string, object> data;
            string path;
            if (string.IsNullOrEmpty(gdeKey) || !TryGetData(gdeKey, out data) || !data.TryGetString("path", out path) || string.IsNullOrEmpty(path))
            {
                Debug.LogWarning("Could not find sprite : " + gdeKey);
                return null;
            }
            return path;
        }

        /// <summary>The GDE record of a key, once GDEHelper has loaded the data file.</summary>
        private static bool TryGetData(string gdeKey, out Dictionary<string, object> data)
        {
            AutoSingletonManager<GDEHelper>.InitInstance(false); // its Awake loads the data file
            return GDEDataManager.Get(gdeKey, out data);
        }

        /// <summary>Loads path + name from Resources, or takes it from a cache; it is cached for lifeTime unless that is None.</summary>
        public T Load<T>(string path, string name, CacheLifeTime lifeTime) where T : Object
        {
            string key = path + name;
            foreach (var cache in _caches.Values)
            {
                Object cached;
                if (cache.TryGetValue(key, out cached) && cached is T)
                {
                    return (T)cached;
                }
            }
            T asset = Resources.Load<T>(key);
            if (asset == null)
            {
                Debug.LogWarning("Could not load resource : " + key);
            }
            else if (lifeTime != CacheLifeTime.None)
            {
                Dictionary<string, Object> cache;
                if (!_caches.TryGetValue(lifeTime, out cache))
                {
                    _caches[lifeTime] = cache = new Dictionary<string, Object>();
                }
                cache[key] = asset;
            }
            return asset;
        }

        /// <summary>Drops every cache whose lifetime is no longer than lifeTime.</summary>
        public void ClearResources(CacheLifeTime lifeTime)
        {
            foreach (var cached in new List<CacheLifeTime>(_caches.Keys))
            {
                if (cached <= lifeTime)
                {
                    _caches.Remove(cached);
                }
            }
        }

        /// <summary>Drops what a scene transition of this kind outlives.</summary>
        public void ClearResources(SceneTransitionType transitionType)
        {
            switch (transitionType)
            {
                case SceneTransitionType.LevelToLevel: ClearResources(CacheLifeTime.Scene); break;
                case SceneTransitionType.WorldToWorld: ClearResources(CacheLifeTime.World); break;
                case SceneTransitionType.MenuToGame:
                case SceneTransitionType.GameToMenu: ClearResources(CacheLifeTime.Game); break;
                default: ClearResources(CacheLifeTime.Temp); break;
            }
        }
    }
}
