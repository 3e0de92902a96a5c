using UnityEngine;
using UI = UnityEngine.UI;
using System.Text.RegularExpressions;

namespace UTNotifications
{
    /// <summary>
    /// An input field that validates the inputs in real-time using a regexp.
    /// </summary>
    [RequireComponent(typeof(UI.InputField))]
    public class ValidatedInputField : MonoBehaviour
    {
        /// <summary>
        /// The regex string to use to validate the input.
        /// </summary>
        public string RequiredPattern;

        Regex regex;
        UI.InputField inputField;

        GameObject incorrect;

        /// <summary>
        /// Is this input field in a valid state?
        /// </summary>
        public bool IsValid()
        {
            // Matches anywhere in the text unless the pattern is anchored. With pattern \d, "a1"
            // is valid and "abc" is not.
            return regex.IsMatch(inputField.text);
        }

        /// <summary>
        /// The string value.
        /// </summary>
        public string text
        {
            get
            {
                return inputField.text;
            }
            set
            {
                inputField.text = value;
            }
        }

        void Awake()
        {
            // Built once, so changes to RequiredPattern after Awake have no effect. A malformed
            // pattern throws here.
            regex = new Regex(RequiredPattern);
            inputField = GetComponent<UI.InputField>();

            // Transform.Find is relative to the transform, making it better than calling 
            // GetComponentInChildren since it could find another object than the one we're looking
            // for.
            incorrect = transform.Find("Incorrect").gameObject;

            inputField.onValueChanged.AddListener(OnValueChanged);
        }

        void Start()
        {
            // Start runs after every Awake, so the marker matches the starting text even when
            // another component set it without this listener attached.
            OnValueChanged(inputField.text);
        }

        void OnValueChanged(string value)
        {
            incorrect.SetActive(!IsValid());
        }
    }
}
