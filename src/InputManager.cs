/*
 * Reads the first touch each frame and forwards its phase to every registered controller in the
 * order they were registered. Began goes to OnTouch, Moved to OnTouching and Ended to OnTouchEnd,
 * while other phases send nothing. Update skips all input while the pointer is over the UI, unless
 * a 3D guide is active, so guide targets in the scene still receive touches.
 */
using UnityEngine;
using System.Collections.Generic;
public class InputManager : SingletonUnity<InputManager>
{
    List<ControllerBase> controllerList = new List<ControllerBase>();
    int counter = 0;

    public void AddController(ControllerBase controller)
    {
        // Duplicates are ignored, so each controller receives each event at most once.
        if (!controllerList.Contains(controller))
        {
            controllerList.Add(controller);
        }
    }

    public void RemoveController(ControllerBase controller)
    {
        if (controllerList.Contains(controller))
        {
            controllerList.Remove(controller);
        }
    }

    void OnTouch(Vector2 screenpostion)
    {
        counter = 0;
        // Count is re-read on every step, so a controller added during dispatch is called in the
        // same pass.
        while (counter < controllerList.Count)
        {
            controllerList[counter].OnTouch(screenpostion);
            counter++;
        }
    }
    void OnTouching(Vector2 screenpostion)
    {
        counter = 0;
        while (counter < controllerList.Count)
        {
            controllerList[counter].OnTouching(screenpostion);
            counter++;
        }
    }
    void OnTouchMove(Vector2 screenpostion)
    {
        counter = 0;
        while (counter < controllerList.Count)
        {
            controllerList[counter].OnTouchMove(screenpostion);
            counter++;
        }
    }
    void OnTouchEnd(Vector2 screenpostion)
    {
        counter = 0;
        while (counter < controllerList.Count)
        {
            controllerList[counter].OnTouchEnd(screenpostion);
            counter++;
        }

    }

    void Update()
    {
        if (UICamera.isOverUI && !Singleton<ModuleGuideManager>.Instance.isExsit3DGuide())
        {
            return;
        }
        TouchBehaviour();
       
    }

    void TouchBehaviour()
    {
        int iCounter = Input.touchCount;
        if (iCounter > 0)
        {
            // Only the first touch is read, so extra fingers are ignored.
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                OnTouch(touch.position);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                OnTouching(touch.position);
            }
            if (touch.phase == TouchPhase.Ended)
            {
                OnTouchEnd(touch.position);
            }
        }
    }

    void MouseBehaviour()
    {
        // The else-if keeps the press frame from also sending OnTouching. Release is checked
        // separately, so a button that goes down and up in the same frame sends both OnTouch and
        // OnTouchEnd.
        if (Input.GetMouseButtonDown(0))
        {
            OnTouch(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            OnTouching(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            OnTouchEnd(Input.mousePosition);
        }
    }
}
