using UnityEngine;
using System;
using System.Collections.Generic;

namespace miberen
{

  // Provides a cache to place arbitrary Texture2D instances. These can then be
  // retrieved at a later time given only the texture identifier.
  public class TextureCache
  {

    // This is our internal map of strings to texture map.
    private static Dictionary<string, Texture2D> sTextureCache = new Dictionary<string, Texture2D> ();

    // Adds a texture to the texture cache. This is used so that textures
    // can be communicated using their string identifiers between Java and
    // Unity.
    public static string AddTexture(Texture2D texture) {
      // A fresh GUID cannot collide with existing keys, so this Add will not throw on duplicates.
      var textureId = System.Guid.NewGuid().ToString();
      sTextureCache.Add(textureId, texture);
      return textureId;
    }

    // Adds a texture to the texture cache. This is used so that textures
    // can be communicated using their string identifiers between Java and
    // Unity.
    public static void AddTexture(string textureId, Texture2D texture) {
        // Dictionary.Add throws if textureId is already cached and throws on a null id.
        sTextureCache.Add (textureId, texture);
    }

    // Finds and optionally removes a texture from the texture cache. If the
    // texture is not found then null is returned.
    public static Texture2D GetTexture(string textureId, bool deleteFromCache = false) {
      // Look up the texture in the hash map.
      Texture2D texture = null;
      // A null textureId makes TryGetValue throw instead of returning null.
      if (sTextureCache.TryGetValue (textureId, out texture)) {

        // Deleting lets a one-shot handoff release the cache's reference; otherwise the texture
        // stays cached until removed.
        if (deleteFromCache) {
          sTextureCache.Remove(textureId);
        }

        return texture;
      }

      // Absolutely no texture found. Return null.
      return null;
    }

  }
}
