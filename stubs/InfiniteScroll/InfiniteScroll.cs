// Small working replacement for the third-party infinite scroll: a ScrollRect whose item copies wrap from one end to the other.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// At start the content's active children become inactive templates and one copy of each, with the
/// same name, is laid out beside the other; positions are measured along the subclass's axis.
/// </summary>
public abstract class InfiniteScroll : ScrollRect
{
	private readonly List<RectTransform> items = new List<RectTransform>();
	private float totalSize;

	protected abstract float GetSize(RectTransform item);
	protected abstract float GetDimension(Vector2 vector);
	protected abstract Vector2 GetVector(float value);
	protected abstract float GetPos(RectTransform item);
	protected abstract int OneOrMinusOne();

	private void Start()
	{
		List<RectTransform> templates = new List<RectTransform>();
		foreach (Transform child in content)
		{
			if (child.gameObject.activeSelf)
			{
				templates.Add((RectTransform)child);
			}
		}
		foreach (RectTransform template in templates)
		{
			template.gameObject.SetActive(false);
			RectTransform item = Instantiate(template, content);
			item.name = template.name;
			item.gameObject.SetActive(true);
			totalSize += GetSize(item);
			items.Add(item);
		}
		// As a layout group reads them: the first copy at the far end of the axis, the last at 0.
		float position = totalSize;
		foreach (RectTransform item in items)
		{
			position -= GetSize(item);
			item.localPosition = GetVector(position);
		}
	}

	/// <summary>
	/// Moves the content by a pointer's delta along the axis; a copy that leaves one end comes in at
	/// the other.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		content.localPosition += (Vector3)GetVector(GetDimension(delta) * OneOrMinusOne());
		foreach (RectTransform item in items)
		{
			if (GetPos(item) < 0)
			{
				item.localPosition += (Vector3)GetVector(totalSize);
			}
			else if (GetPos(item) >= totalSize)
			{
				item.localPosition -= (Vector3)GetVector(totalSize);
			}
		}
	}
}
