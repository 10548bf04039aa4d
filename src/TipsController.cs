using BuildinApi;
using HutongGames.PlayMaker;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Tip
{
    [SerializeField]
    public int Checkpoint;

    [SerializeField]
    public TipContent[] Items;
}

[Serializable]
public class TipContent
{
    [SerializeField]
    public GameObject ItemName;

    [NonSerialized]
    public string Name;

    [SerializeField]
    public string TipText;

    [SerializeField]
    public int ItemsLeft;

    [SerializeField]
    public Vector3 Offset;
}

public class TipsController : MonoBehaviour
{

    [SerializeField]
    public Tip[] Tips;

    public AIPath TipShow;

    public Transform Player;

    /// <summary>
    /// Предмет, на котором показывается указатель
    /// </summary>
    public TipContent CurrentTip;

    /// <summary>
    /// Текущий объект, на котором показывается сообщение, он же куда будет идти путешествователь
    /// </summary>
    public GameObject CurrentTarget;

    public static TipsController Instance;

    /// <summary>
    /// Имя переменной чекпойнта.
    /// </summary>
    public string CheckpointVariable = "CheckpointCurrent";

    /// <summary>
    /// Кнопка использования подсказки.
    /// </summary>
    public tk2dUIItem UseTipButton;

    /// <summary>
    /// Количество подсказок
    /// </summary>
    public tk2dTextMesh Balance;

    public GameObject TipArrow;

    /// <summary>
    /// Надо ли списывать ресурсы при произведении действия (это нужно на экране магазина).
    /// </summary>
    public bool UseCurrency = true;

    /// <summary>
    /// Окно, с предложением купить подсказки.
    /// </summary>
    public ShopController Shop;

    /// <summary>
    /// FSM, который будут уведомлены, когда указатель показывается.
    /// </summary>
    public PlayMakerFSM[] FSMs;

    /// <summary>
    /// Событие, которое отправится всем FSM.
    /// </summary>
    public string TipEvent;

    public AudioClip Sound;

    void Awake()
    {

        // Only the first TipsController becomes Instance; any later copy destroys its whole game
        // object, not just this component.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

	// Use this for initialization
	void Start () {

        // Если покупки еще не инициализированы, в редакторе инициализируем их.
        if (!Unibiller.Initialised && UseCurrency)
        {
            if (Application.isEditor)
            {
                Debug.Log("Init unibill");
                Unibiller.Initialise();
            }
            // Start returns before wiring the button and names, so a controller that charges hints
            // stays inert if purchases were not ready at Start, even after they initialise later.
            return;
        }

        //Привязка обработчика события OnClick.
        UseTipButton.OnClick += delegate()
        {
            // A click while a tip is still showing does nothing; HideTip must clear CurrentTarget
            // before another hint can be spent.
            if (CurrentTarget == null)
            {
                UseTip();
            }
        };

        // Проходимся по всем наборам предметов и для каждого предмета берем его имя.
        foreach (var tip in Tips)
        {
            foreach (var item in tip.Items)
            {
                // Caches the object name once because GetTarget compares scene objects by name
                // against this string.
                item.Name = item.ItemName.name;
            }
        }

        // Выводим количество подсказок.
        if (UseCurrency && Unibiller.Initialised)
        {
            Balance.text = Unibiller.GetCurrencyBalance("Tip").ToString();
        }
        else
        {
            // Hiding the balance by colour keeps the text mesh in place; a shop screen with
            // UseCurrency off shows no count.
            Balance.color = Color.clear;
        }
	}

    /// <summary>
    /// Update the dispaly amount of tips.
    /// </summary>
    public void UpdateBallance()
    {
        if (UseCurrency && Unibiller.Initialised)
        {
            Balance.text = Unibiller.GetCurrencyBalance("Tip").ToString();
        }
        else
        {
            Balance.color = Color.clear;
        }
    }

    /// <summary>
    /// Получить объект, на котором логично показать подсказку.
    /// </summary>
    /// <returns></returns>
    public GameObject GetTarget()
    {
        Debug.Log("Get Traget");
        // The checkpoint comes from a PlayMaker global int; if that variable does not exist, no
        // target is ever returned.
        var checkpoint = FsmVariables.GlobalVariables.FindFsmInt(CheckpointVariable);
        // Если чекпоинт указан
        if (!checkpoint.IsNone)
        {
            // Ищем в наборе подсказок, набор для текущего чекпоинта.
            var tip = Tips.FirstOrDefault(i => i.Checkpoint == checkpoint.Value);
            // Если набор подсказок для такого чекпоинта найден.
            if (tip != null)
            {
                // Перебираем все подсказки, в указанном наборе.
                foreach (var item in tip.Items)
                {
                    // Пытаемся найти все объекты с текущим тэгом.
                    var targets = GameObject.FindGameObjectsWithTag(item.ItemName.tag);
                    Debug.Log(targets.Length);
                    // Ищем с таким именем и проверяем,  не закончились еще.
                    targets = targets.Where(i => i.name == item.Name).ToArray();
                    Debug.Log(targets.Length);
                    // Возвращаем первый не пустой объект.
                    var target = targets.FirstOrDefault();
                    // Если объект не пуст, есть еще остались работоспособные объекты меньше чем планировалось применить к ним подсказки.
                    if (target != null && targets.Length > item.ItemsLeft)
                    {
                        // CurrentTip is set only here, and ShowTip reads its Offset and text, so
                        // it must match the returned target.
                        CurrentTip = item;
                        Debug.Log(item.TipText);
                        return target;
                    }

                }


            }
        }
        return null;                     
    }

    /// <summary>
    /// Отобразить подсказку
    /// </summary>
    public void UseTip()
    {
        // Проверяем, инициализировались ли покупки.
        if (!Unibiller.Initialised && UseCurrency)
        {
            return;
        }

        SoundManager.SharedManager.PlayEffect2D(Sound, 1);

        // Проверяем, что подсказок достаточно.
        decimal balance=0;
        if (UseCurrency)
        {
            balance=Unibiller.GetCurrencyBalance("Tip");
            // With no hint left the shop opens instead and nothing is charged.
            if (balance < 1)
            {
                Shop.Show();
                return;
            }
        }
        else
        {
            Balance.color=Color.clear;
        }

        // Получаем объект на котором показывать указатель.
        CurrentTarget = GetTarget();

        // Если объекта нет, то дальше нет смысла ничего делать.
        if (CurrentTarget == null)
        {
            // Checking for a target before debiting means a hint is never spent when there is
            // nothing to point at.
            return;
        }

        // Списываем ресурсы.
        if (UseCurrency)
        {
            if (!Unibiller.DebitBalance("Tip", 1))
            {
                return;
            }
            // Re-read after the debit so both the label and the analytics report the balance left
            // after this use.
            balance=Unibiller.GetCurrencyBalance("Tip");
            Balance.text = balance.ToString();
        }

        // Проверяем, указан ли чекпоинт.
        var checkpoint = FsmVariables.GlobalVariables.FindFsmInt("CheckpointCurrent");
        // Если чекпоинт указан
        if (!checkpoint.IsNone)
        {
            // Флурийный отчет о том, какие подсказки покупают на каком уровне и на каком чекпоинте.
            FlurryManager.logEvent("Use tip", new Hashtable{
                {"Level",Application.loadedLevelName},
                {"TimeSinceStartup",Time.realtimeSinceStartup},
                {"Checkpoint",checkpoint},
                {"Balance",balance},
                {"Target",CurrentTarget.name}
                
            });

        }


        // canMove doubles as the loop flag for ShowTip; setting it false in HideTip ends that
        // coroutine.
        TipShow.canMove = true;
        TipShow.target = CurrentTarget.transform;

        // Говорим о том, что объект указатель подсказки начал показываться.
        StartCoroutine(ShowTip());

        // Уведомляем всех подписчиков события.
        foreach (var actor in FSMs)
        {
            actor.SendEvent(TipEvent);
        }
    }

    /// <summary>
    /// Скрыть подсказку.
    /// </summary>
    /// <param name="target"></param>
    public void HideTip(GameObject target)
    {
        // Если объект не принадлежит указателю, то никаких действий не выполняем.
        if (CurrentTarget != target)
        {
            return;
        }

        // Parking objects far off screen hides them without deactivating them.
        TipArrow.transform.position = new Vector3(-1000, -1000, -1000);

        // Скрываем указатель подсказки.
        TipShow.canMove = false;
        TipShow.target = null;
        TipShow.transform.position = new Vector3(-1000, -1000, -1000);

        // Очищаем текущий объект подсказки.
        CurrentTarget = null;
    }

    /// <summary>
    /// Keeps snapping the guide back to the player and repeating the text every 30 seconds until
    /// the tip is hidden.
    /// </summary>
    public IEnumerator ShowTip()
    {
        TipArrow.transform.position = CurrentTarget.transform.position + CurrentTip.Offset;

        while (TipShow.canMove)
        {
            TipShow.transform.position = Player.position;
            ShowTextAction.Instance.Invoke(CurrentTip.TipText, 5, Color.green);
            yield return new WaitForSeconds(15);
            // Checked again after the wait because HideTip may have run in the meantime.
            if (TipShow.canMove)
            {
                TipShow.transform.position = Player.position;
                yield return new WaitForSeconds(15);
            }
        }
    }
}
