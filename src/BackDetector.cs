/*
 * Makes the Escape key click the Button of the most recently enabled BackDetector. All instances
 * share a static stack, and the pressedBack flag stops several instances from firing in the same
 * frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BackDetector : MonoBehaviour
{
    static Stack<BackDetector> stack = new Stack<BackDetector>();
    static bool pressedBack = false;

    void OnEnable()
    {
        stack.Push(this);
    }

    void OnDisable()
    {
        // Where keeps the top-first order, and Reverse lets the new stack push bottom-first, so
        // the top stays the same.
        stack = new Stack<BackDetector>(stack.Where(detector => detector != this).Reverse());
    }

    void Update()
    {
        if (!pressedBack && Input.GetKeyDown(KeyCode.Escape))
        {
            pressedBack = true;
            stack.Peek().GetComponent<Button>().onClick.Invoke();
        }
    }

    void LateUpdate()
    {
        pressedBack = false;
    }
}
