/*
 * Serializable record of one sprite add or remove step, with its resource and sprite info.
 */
namespace SimpleSpritePacker
{
    using System;
    using UnityEngine;
    using SimpleSpritePacker;

    [Serializable]
    public class SPAction
    {
        public enum ActionType
        {
            Sprite_Add,
            Sprite_Remove
        }
        public ActionType actionType;
        public UnityEngine.Object resource;
        public SPSpriteInfo spriteInfo;
    }
}
