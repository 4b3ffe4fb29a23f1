using UnityEngine;

/// <summary>
/// 下面的脚本示范了如何画一条线
/// </summary>
// 记得设置相机的projection
public class DrawLineExample : MonoBehaviour {

    //An alpha blended, basic color shader
    public Material mat;

    //The starting vertex
    private Vector3 startVertex;
    private Vector3 mousePos;
    void Update()
    {
		// The mouse is read every frame, but the start vertex changes only on Space.
		mousePos = Input.mousePosition;
        //When the space key was pressed
        if (Input.GetKeyDown(KeyCode.Space))
        {
            //Save it as the starting vertex 起始点的保存方式，屏幕坐标
            startVertex = new Vector3(mousePos.x/Screen.width,mousePos.y/Screen.height, 0);
        }
    }

    /// <summary>
    /// Unity calls OnPostRender only on scripts attached to a camera.
    /// </summary>
    void OnPostRender()
    {
        if (!mat)
        {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }
        GL.PushMatrix();
        mat.SetPass(0);
        // LoadOrtho maps the screen to 0..1, which is why the start vertex is divided by screen
        // size. On an 800x600 screen, mouse (400,300) becomes (0.5,0.5).
        GL.LoadOrtho(); //Same as GL.LoadProjectionMatrix(Matrix4().setOrthoProjection())

        // GL.LINES takes vertices in pairs, giving three separate segments from these six points.
        GL.Begin(GL.LINES);
		GL.Color(Color.red);
        //Draw lines between all points
        GL.Vertex(startVertex);
        GL.Vertex(new Vector3(0.3f, 0.3f, 0));

        GL.Vertex(new Vector3(0.5f, 0.3f, 0));
        GL.Vertex(new Vector3(0.5f, 0.5f, 0));

        GL.Vertex(new Vector3(0.3f, 0.5f, 0));
        GL.Vertex(new Vector3(0.3f, 0.3f, 0));

        GL.End();

        GL.PopMatrix();
    }
	private void Example(){
		startVertex = new Vector3(0, 0, 0);
	}
}
