/*
 * Queues dialog requests and shows one at a time. Show and Refresh both enqueue, and a new entry
 * is displayed at once only if the queue was empty. The head stays current until one of its
 * buttons is clicked, its countdown runs out or an option index arrives through the
 * Dialog.OnSelectOption event. The choice is then routed by dialog type, the head dequeued and the
 * next one shown; an empty queue closes the panel. Buttons can also arrive later through the
 * Dialog.CreateButton event, for the shown dialog or for one still queued.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// Countdown is in seconds; when it runs out DefaultBtnID is clicked. A ChrID or SecondChrID above
/// zero shows a portrait, and ButtonMap keys become the button IDs passed to handlers.
/// </summary>
public class DialogData
{
    public DialogType    Type;
    public string        DialogID;
    public string        Content;
    public int           ChrID;
    public int           SecondChrID;
    public int           DefaultBtnID;
    public float         Countdown;
    public System.Action<int> Callback;
    public Dictionary<int, string> ButtonMap;
}

public class PanelDialog : PanelBase
{
    /// <summary>
    /// The head of the queue is the dialog on screen; it leaves only in OnButtonClick.
    /// </summary>
    private Queue<DialogData> DialogQueue = new Queue<DialogData>();
    private DialogData     CurData;
    private float          Countdown;
    /// <summary>
    /// Seconds left of the current countdown; Countdown keeps the starting value as the divisor for
    /// the bar.
    /// </summary>
    public  float          Remain;

    private CharacterImageItem LeftImageItem;
    private CharacterImageItem RightImageItem;

    public GameObject  CountdownGO;
    public Image       CountdownSlider;
    public TextMeshProUGUI      TitleText;
    public TextMeshProUGUI      LeftNameText;
    public TextMeshProUGUI      RightNameText;
    public ItemList    ButtonList;
    public RectTransform ContentRectTrans;
    public LayoutElement ScrollLayoutElement;
    

    public override void Init(params object[] args)
    {
        ButtonList.Init(null);

        EventDispatcher.AddListener<string, int, string>("Dialog.CreateButton", CreateButton);
        EventDispatcher.AddListener<int>("Dialog.OnSelectOption", OnSelectOption);
        
        // Both callbacks read CurData when clicked, so they open the character of whichever dialog
        // is shown then.
        System.Action leftCallback = () =>
        {
            using var _ = ListPool<int>.Block(out var tempList);
            tempList.Add(CurData.ChrID);
            SingletonMonoBehaviour<UIManager>.Instance.OpenUniqueInLayer(PanelEnum.CharacterDetailWithList, RuntimeLayer, tempList, CurData.ChrID, UIAccess.ReadOnly);
        };
        
        System.Action rightCallback = () =>
        {
            using var _ = ListPool<int>.Block(out var tempList);
            tempList.Add(CurData.SecondChrID);
            SingletonMonoBehaviour<UIManager>.Instance.OpenUniqueInLayer(PanelEnum.CharacterDetailWithList, RuntimeLayer, tempList, CurData.SecondChrID, UIAccess.ReadOnly);
        };
        
        LeftImageItem = CharacterImageItem.Get(transform.Find("root/LeftCharacterImageRoot/CharacterImage"), 1f , leftCallback);
        RightImageItem = CharacterImageItem.Get(transform.Find("root/RightCharacterImageRoot/CharacterImage"), 1f, rightCallback);
    }

    public override void Show(params object[] args)
    {
        // Resets the scroll height so LateUpdate can grow it to the new content again.
        ScrollLayoutElement.minHeight = 100;
        DialogData data = args[0] as DialogData;
        DialogQueue.Enqueue(data);

        // A count of 1 means nothing was on screen; otherwise the entry waits its turn.
        if (DialogQueue.Count == 1)
        {
            ShowDialogData();
        }
    }

    public override void Refresh(params object[] args)
    {
        DialogData data = args[0] as DialogData;
        DialogQueue.Enqueue(data);
        
        if (DialogQueue.Count == 1)
        {
            ShowDialogData();
        }
    }

    /// <summary>
    /// Only the queue is emptied; CurData keeps the last dialog.
    /// </summary>
    public override void Hide()
    {
        DialogQueue.Clear();
    }

    private void ShowDialogData()
    {
        if (DialogQueue.Count > 0)
        {
            CurData = DialogQueue.Peek();
            if (CurData.ChrID > 0)
            {
                Character chr = SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(CurData.ChrID);
                if (chr != null)
                {
                    LeftImageItem.SetCharacterImageSet(chr);
                    mContainer["root/LeftCharacterImageRoot"].Active = true;
                    LeftNameText.text = chr.GetName();
                }
                else
                {
                    mContainer["root/LeftCharacterImageRoot"].Active = false;
                }
                
                // The text is formatted with the speaker and the leader; when the speaker isn't
                // found, chr is null here.
                TitleText.text = Custom.Util.MatchAndFormatCommonText(CurData.Content, chr,
                    SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader());
            }
            else
            {
                TitleText.text = CurData.Content;
                mContainer["root/LeftCharacterImageRoot"].Active = false;
            }

            if (CurData.SecondChrID > 0)
            {
                Character chr = SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(CurData.SecondChrID);
                if (chr != null)
                {
                    RightImageItem.SetCharacterImageSet(chr);
                    mContainer["root/RightCharacterImageRoot"].Active = true;
                    RightNameText.text = chr.GetName();
                }
                else
                {
                    mContainer["root/RightCharacterImageRoot"].Active = false;
                }
            }
            else
            {
                mContainer["root/RightCharacterImageRoot"].Active = false;
            }

            // Buttons are rebuilt from ButtonMap; buttons added earlier through CreateButton for
            // this dialog exist only in the cleared list.
            ButtonList.Clear();
            if (CurData.ButtonMap != null)
            {
                foreach (var pair in CurData.ButtonMap)
                {
                    int btnId = pair.Key;
                    var btnContainer = mContainer[ButtonList.InstantiateItem()];
                    ShowButton(btnContainer, btnId, pair.Value);
                }
            }

            // A countdown of zero or less hides the bar, and Update then never fires the default
            // button.
            Remain = Countdown = CurData.Countdown;

            if (CurData.Countdown > 0)
            {
                CountdownSlider.fillAmount = 1;
                CountdownGO.SetActive(true);
            }
            else
            {
                CountdownGO.SetActive(false);
            }
        }
        else
        {
            SingletonMonoBehaviour<UIManager>.Instance.Close(this);
        }
    }

    private void ShowButton(TransformContainer container, int id, string content)
    {
        container["Text"].TextMeshProUGUI.text = content;
        container.SetButtonOnClick(() => { OnButtonClick(id); });
    }

    public override void UnInit()
    {
        EventDispatcher.RemoveListener<string, int, string>("Dialog.CreateButton", CreateButton);
        EventDispatcher.RemoveListener<int>("Dialog.OnSelectOption", OnSelectOption);
        LeftImageItem.Dispose();
        RightImageItem.Dispose();
    }

    /// <summary>
    /// If the ID matches the shown dialog the button is added straight to the list. Otherwise it is
    /// stored in the first queued dialog with that ID and built when that dialog is shown; an
    /// unknown ID is ignored.
    /// </summary>
    private void CreateButton(string dialogID, int id, string content)
    {
        if (CurData != null && CurData.DialogID.Equals(dialogID))
        {
            var container = mContainer[ButtonList.InstantiateItem()];
            ShowButton(container, id, content);
        }
        else
        {
            foreach (var data in DialogQueue)
            {
                if (data.DialogID.Equals(dialogID))
                {
                    if (data.ButtonMap == null)
                    {
                        data.ButtonMap = new Dictionary<int, string>();
                    }

                    data.ButtonMap[id] = content;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Routes the choice by dialog type; every type, including one with no handler or no callback,
    /// then dequeues and moves on.
    /// </summary>
    private void OnButtonClick(int id)
    {
        switch (CurData.Type)
        {
            case DialogType.Normal:
            {
                var context = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
                context.SetObjectArg(ContextArgType.ClickedDialogID, CurData.DialogID);
                context.SetIntArg(ContextArgType.ClickedButtonID, id);
                SingletonMonoBehaviour<TriggerModel>.Instance.TriggerEvent(CustomFunctionType.DialogClickEvent, context);
                SingletonMonoBehaviour<ContextModel>.Instance.Recycle(context);
                break;
            }
            case DialogType.Criminal:
                SingletonMonoBehaviour<CriminalModel>.Instance.OnClickDialogBtn(CurData.DialogID, id);
                break;
            case DialogType.RandomQuest:
                SingletonMonoBehaviour<RandomQuestModel>.Instance.TryInteraction(RandomQuestInteractionType.Dialog, null, CurData.DialogID, id);
                break;
            case DialogType.Custom:
            {
                CurData.Callback?.Invoke(id);
                break;
            }
        }

        DialogQueue.Dequeue();
        ShowDialogData();
    }


    /// <summary>
    /// Simulates a click on the button at that position; indexes at or past the button count are
    /// ignored.
    /// </summary>
    private void OnSelectOption(int index)
    {
        if (ButtonList.Count > index)
        {
            mContainer[ButtonList.GetItem(index)].Button.onClick.Invoke();
        }
    }

    /// <summary>
    /// Left empty, so cancel input doesn't dismiss a dialog.
    /// </summary>
    public override void OnCancel()
    {
    }

    private void Update()
    {
        if (!isOpen)
        {
            return;
        }


        // The countdown pauses while another panel covers this one.
        if (Countdown > 0 && !SingletonMonoBehaviour<UIManager>.Instance.IsCovered(this, out _))
        {
            Remain -= Time.deltaTime;
            CountdownSlider.fillAmount = Remain / Countdown;

            // Image clamps fillAmount to 0..1, so once Remain reaches zero or below the fill is
            // exactly 0; e.g. a 5-second countdown fires after about 5 seconds.
            if (CountdownSlider.fillAmount == 0)
            {
                OnButtonClick(CurData.DefaultBtnID);
            }
        }
    }

    private void LateUpdate()
    {
        if (!isOpen)
        {
            return;
        }
        
        // Grows the scroll area to the content height, capped at 320; once it reaches 320 it isn't
        // updated again until Show resets it.
        if (ScrollLayoutElement.minHeight < 320 && ScrollLayoutElement.minHeight != ContentRectTrans.rect.height)
        {
            ScrollLayoutElement.minHeight = Mathf.Clamp(ContentRectTrans.rect.height, 0, 320);
        }
    }
}
