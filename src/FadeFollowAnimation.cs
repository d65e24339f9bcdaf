/*
 * Shows another renderer's sprite on this object's renderer after a fixed frame delay, queuing one
 * sprite per Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class FadeFollowAnimation : MonoBehaviour
{
    public SpriteRenderer targetSpriteRenderer;

    private SpriteRenderer _spriteRenderer;
    public int Frame = 20;

    private List<Sprite> spriteList = new List<Sprite>();

    private void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        spriteList.Add(targetSpriteRenderer.sprite);

        // With Frame 20, nothing is shown for 19 updates; after that each update queues one sprite
        // and shows the oldest, so the display lags 19 frames.
        if (spriteList.Count >= Frame)
        {
            _render();
        }
    }

    private void _render()
    {
        var current = spriteList[0];
        spriteList.RemoveAt(0);

        _spriteRenderer.sprite = current;
    }
    
}
