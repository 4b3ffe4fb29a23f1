/*
 * Shows a single model in a small corner viewport through its own camera, framed to the model's
 * height. Show replaces any earlier model on each call, and Close hides the whole object.
 */
using UnityEngine;

public class TalkCamera : GameBase {

    public Camera talkCamera;

    GameObject currentModel;

    void Awake()
    {
        tran = transform;
    }

   
    /// <summary>
    /// 摄像机显示
    /// </summary>
    public void Show(int _modelId, int _direction, AnimatorType action = AnimatorType.Move_01)
    {
        // Only one model is kept, so the previous one is destroyed first.
        if (currentModel != null)
        {
            Destroy(currentModel);
        }

        // A non-positive id just clears the view.
        if (_modelId <= 0)
        {
            return;
        }

        AvatarBase model = ModelManager.Instance.Create<AvatarBase>(_modelId, transform.position);
        model.tran.parent = tran;
        model.tran.localPosition = Vector3.zero;

        AnimatorManager.Instance.DoAct(model.animator, action);
        currentModel = model.gameObject;

        // Example: agent height 1.7 gives 2.0, so the camera sits 1.0 up and its half-height of
        // 1.0 frames the whole model.
        float navHeigh = model.navmeshAgent.height + 0.3f;
        talkCamera.transform.localPosition = new Vector3(0f, navHeigh / 2f, 5f);
        talkCamera.orthographicSize = navHeigh / 2f;

        // Direction 0 puts the viewport at the bottom-left; any other value puts it at the
        // bottom-right.
        if (_direction == 0)
        {
            talkCamera.rect = new Rect(0.0f, 0.0f, 0.21f, 0.4f);
        }
        else
        {
            talkCamera.rect = new Rect(0.79f, 0.0f, 0.21f, 0.4f);
        }
    }


    /// <summary>
    /// 摄像机关闭
    /// </summary>
    public void Close()
    {
        // The current model is not destroyed here; it stays until the next Show.
        gameObject.SetActive(false);
    }



}
