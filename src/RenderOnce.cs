using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws one frame at start, then deactivates itself so nothing later is rendered.
/// </summary>
public class RenderOnce : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Camera>().Render();
        this.gameObject.SetActive(false);
    }

}
