using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// World-space indicator above a guard, turned toward the camera every frame so it stays readable.
/// </summary>
public class EnemyUI : MonoBehaviour
{
    private RectTransform rect;
    private Transform maincam;
    public Image eye;
    public Image ear;

    public Image QuestionMark;
    public Image ExcalamtionMark;

    // Start is called before the first frame update
    void Start()
    {
        rect = GetComponent<RectTransform>();
        maincam = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // A world-space canvas shows its face along its forward, so that points away from the camera.
        rect.rotation = Quaternion.LookRotation(rect.position - maincam.position, Vector3.up);
    }
}
