/*
 * Serializable pairing of a source asset with its packed sprite, sortable by name.
 */
namespace SimpleSpritePacker
{
    using UnityEngine;
    using System;

    [Serializable]
    public class SPSpriteInfo : IComparable<SPSpriteInfo>
    {
        public UnityEngine.Object source;
        public Sprite targetSprite;

        public string name
        {
            get
            {
                // The name comes from the packed sprite first, then the source, else an empty
                // string.
                if(targetSprite != null)
                    return targetSprite.name;
                if(source != null)
                    return source.name;
                return string.Empty;
            }
        }

        public Vector2 sizeForComparison
        {
            get
            {
                // A source that is neither a Texture2D nor a Sprite yields zero without consulting
                // targetSprite.
                if(source != null)
                {
                    if(source is Texture2D)
                        return new Vector2((source as Texture2D).width, (source as Texture2D).height);
                    if(source is Sprite)
                        return (source as Sprite).rect.size;
                }
                else if(targetSprite != null)
                    return targetSprite.rect.size;
                return Vector2.zero;
            }
        }

        public int CompareTo(SPSpriteInfo other)
        {
            // Sorting uses a culture-sensitive string comparison of name.
            return name.CompareTo(other.name);
        }
    }
}
