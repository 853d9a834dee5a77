// The host's part: starts the game at scene 0 and runs one line of standard input as frames with those keys held.
// A line: an optional count, then KeyCode names ("30 W Space"), or "click NAME" for a menu button wired to that method.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        int frame = 0;
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int count = words.Length > 0 && int.TryParse(words[0], out int n) ? n : 1;
            words = words.SkipWhile(w => int.TryParse(w, out _)).ToArray();
            KeyCode[] keys = new KeyCode[0];
            if (words.Length == 2 && words[0] == "click") Click(words[1]);
            else keys = words.Select(w => Enum.Parse<KeyCode>(w, true)).ToArray();
            for (int i = 0; i < count && !Host.quit; i++, frame++)
            {
                Host.Frame(keys);
                AnimationEvents();
            }
            Console.WriteLine(Status(frame));
        }
    }

    // A click on a menu button: the button's OnClick calls that method of the scene's menu behaviour.
    static void Click(string method)
    {
        MonoBehaviour menu = new MonoBehaviour[] { UnityEngine.Object.FindObjectOfType<MainMenuBehaviour>(), UnityEngine.Object.FindObjectOfType<PauseMenuBehaviour>() }
            .FirstOrDefault(m => m != null && m.GetType().GetMethod(method) != null);
        menu?.GetType().GetMethod(method).Invoke(menu, null);
    }

    // The events that the player's Attack clip would raise once its trigger is set.
    static void AnimationEvents()
    {
        PlayerAnimationController model = UnityEngine.Object.FindObjectOfType<PlayerAnimationController>();
        Animator animator = model?.GetComponent<Animator>();
        if (animator == null || !animator.GetBool("Attack")) return;
        animator.ResetTrigger("Attack");
        model.SendMessage("Attack");
    }

    static string Status(int frame)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject enemy = GameObject.Find("Enemy");
        string Text(string tag) => GameObject.FindGameObjectWithTag(tag)?.GetComponent<Text>().text ?? "-";
        return string.Join(" | ",
            "frame " + frame,
            "scene " + SceneManager.GetActiveScene().buildIndex,
            "player " + (player ? player.transform.position.ToString() : "-"),
            "hp " + (player ? player.GetComponent<Health>().hp.ToString("0.#") : "-"),
            "mana " + (player ? player.GetComponent<Mana>().mana.ToString("0.#") : "-"),
            "intent " + Text("PushPullText"),
            "dialog " + (UnityEngine.Object.FindObjectOfType<DialogUIController>()?.textObject.text ?? "-"),
            "enemy " + (enemy ? enemy.GetComponent<FiniteStateMachine>().currentState?.name : "-"));
    }
}
