using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Snaps a horizontal ScrollRect to whole pages after a drag or arrow press and keeps the dots and
/// arrows in step.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectSnap : MonoBehaviour
{
    [Tooltip("how many screens or pages are there within the content")]
    public int NumberOfItems = 1;

    [Tooltip("the container the screens or pages belong to")]
    public Transform ScrollableItemsContainer;

    [Tooltip("which page is being shown")]
    public GameObject[] dots;

    public GameObject rightArrow;
    public GameObject leftArrow;

    [Tooltip("which screen or page to start on (starting at 1 for you designers)")]
    public int StartingItem = 1;

    List<Vector3> _positions;
    ScrollRect _scroll_rect;
    Vector3 _lerp_target;
    bool _drag = false;
    List<float> _horizontalPositions;
    Vector2 _dragStartPosition;
    int _currentScreenIndex;

    void Start()
    {
        _scroll_rect = gameObject.GetComponent<ScrollRect>();

        // Sizes content to one screen width per child so each page fills the screen, e.g. 3
        // children at 1080 px wide give 3240 px.
        ScrollableItemsContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width * ScrollableItemsContainer.transform.childCount);

        _drag = false;
        // StartingItem counts from 1; the index counts from 0.
        _currentScreenIndex = StartingItem - 1;

        _positions = new List<Vector3>();
        _horizontalPositions = new List<float>();

        // Records each page's content position by scrolling to it and reading the container back,
        // e.g. 3 pages give 0, 0.5 and 1; a single page gives 0.
        if (NumberOfItems > 0)
        {
            for (int i = 0; i < NumberOfItems; i++)
            {
                // calculate the horizontal position
                _horizontalPositions.Add((float)i / System.Math.Max(NumberOfItems - 1, 1));

                // move the items across
                _scroll_rect.horizontalNormalizedPosition = (float)i / System.Math.Max(NumberOfItems - 1, 1);

                // store the position
                _positions.Add(ScrollableItemsContainer.localPosition);
            }
        }

        // move back to starting page
        _scroll_rect.horizontalNormalizedPosition = (float)(StartingItem - 1)/System.Math.Max(NumberOfItems - 1, 1);
    }

    void Update()
    {
        // if released and draging, smooth transition between
        if (_drag)
        {
            // Covers 10 * deltaTime of the remaining distance each frame; the snap ends within
            // 0.001 units.
            ScrollableItemsContainer.localPosition = Vector3.Lerp(ScrollableItemsContainer.localPosition, _lerp_target, 10* Time.deltaTime);
            // is the drag almost done?
            if (Vector3.Distance(ScrollableItemsContainer.localPosition, _lerp_target) < 0.001f)
            {
                // end this drag
                _drag = false;
            }

            // track the current page shown
            for(int i = 0; i < dots.Length; i++)
            {
                // Every dot needs an ItemStateController and must be in page order; only the
                // current page's dot is on.
                dots[i].GetComponent<ItemStateController>().setState(false);
                if (i == _currentScreenIndex)
                {
                    dots[i].GetComponent<ItemStateController>().setState(true);
                }
            }

            // Hides the left arrow on the first page and the right arrow on the last, showing the
            // other one; middle pages show both.
            if(_currentScreenIndex + 1 == 1)//the real counting number starting at 1 for the scroller
            {
                //disable left arrow
                leftArrow.SetActive(false);
                rightArrow.SetActive(NumberOfItems > 1);
            }
            else if(_currentScreenIndex + 1 == NumberOfItems)
            {
                //disable right arrow
                rightArrow.SetActive(false);
                leftArrow.SetActive(true);
            }
            else
            {
                //show arrows
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
            }

        }
    }

    public void DragEnd()
    {
        // Snapping applies only while horizontal scrolling is enabled.
        if (_scroll_rect.horizontal)
        {
            _drag = true;
            _lerp_target = FindClosestFrom(ScrollableItemsContainer.localPosition, _positions);
        }
    }

    public void OnDrag()
    {
        // A new drag cancels any snap in progress so it does not fight the finger.
        _drag = false;
    }

    public void onDragStart()
    {
        // Saved so FindClosestFrom can tell which way the drag went.
        _dragStartPosition = ScrollableItemsContainer.localPosition;
    }

    public void GoRight()
    {
        //animate target value to target target +=1
        Debug.Log("GoRight Clicked!");
        _drag = true;
        // The index is advanced before use; it stays in range only while the right arrow is hidden
        // on the last page.
        _lerp_target = _positions[_currentScreenIndex += 1];
    }

    public void GoLeft()
    {
        //animate target value to target -= 1
        Debug.Log("GoLeft Clicked!");
        _drag = true;
        _lerp_target = _positions[_currentScreenIndex -= 1];
    }

    Vector3 MoveOneStep(int direction, List<Vector3> positions)
    {
        return positions[_currentScreenIndex + direction];
    }

    Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions)
    {
        // Any movement moves exactly one page in the drag direction, clamped to the first and last
        // page; no movement stays put.
        Vector3 closest = positions[_currentScreenIndex];

        if ((ScrollableItemsContainer.localPosition.x - _dragStartPosition.x) > 0)           // we starting dragging to the left <--
        {
            Debug.Log("Drag is left  <--");
            if (_currentScreenIndex > 0)
            {
                closest = positions[_currentScreenIndex -= 1];
            }
        }
        else if ((ScrollableItemsContainer.localPosition.x - _dragStartPosition.x) < 0)      //we are starting dragging to the right -->
        {
            Debug.Log("Drag is right -->");
            if(_currentScreenIndex < NumberOfItems - 1)
            {
                closest = positions[_currentScreenIndex += 1];
            }
        }
        return closest;
    }
}
