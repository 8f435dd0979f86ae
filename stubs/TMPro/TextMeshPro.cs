// Stand-in for TextMesh Pro's text component: it keeps the text and colour it is given; there is
// no renderer here.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text;
        public Color color;
    }
}
