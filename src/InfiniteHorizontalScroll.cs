/*
 * Adapts the infinite scroll base class to the horizontal axis by giving item size, axis value,
 * direction and position from x coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteHorizontalScroll : InfiniteScroll
{
    protected override float GetSize(RectTransform item)
    {
        float contentSpacing = content.GetComponent<HorizontalLayoutGroup>().spacing;
        // An item's size is its LayoutElement minimum width plus the layout group's spacing; for
        // example, 200 + 10 gives 210.
        return item.GetComponent<LayoutElement>().minWidth + contentSpacing;
    }
    
    protected override float GetDimension(Vector2 vector)
    {
        return vector.x;
    }

    protected override Vector2 GetVector(float value)
    {
        return new Vector2(-value, 0);
    }
    
    protected override float GetPos(RectTransform item)
    {
       // Adds the item's x to the content's x and negates the sum, matching the negative x that
       // GetVector produces.
       return -item.localPosition.x - content.localPosition.x;
    }
    
    protected override int OneOrMinusOne()
    {
        return -1;
    }
}
