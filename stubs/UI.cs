// Stand-in for UnityEngine.UI: the button, text and image components that the scripts set.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        bool on = true;

        public bool interactable
        {
            get => on;
            set
            {
                if (on != value) Engine.Say(gameObject.name + " button " + (value ? "enabled" : "disabled"));
                on = value;
            }
        }
    }

    public class Text : Behaviour
    {
        string value = "";

        public string text
        {
            get => value;
            set
            {
                this.value = value;
                Engine.Say(gameObject.name + " text: " + value);
            }
        }
    }

    public class Image : Behaviour
    {
        /// <summary>
        /// Unlike Unity, which clamps fillAmount to 0–1, this stub field keeps any value.
        /// </summary>
        public float fillAmount;
    }
}
