// Stand-in for TextMesh Pro (TMPro), written from what the scripts in src/ call: texts kept as strings, nothing drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }
}
