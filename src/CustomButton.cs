using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// ボタンクラス
/// </summary>
public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    /// <summary>
    /// Chooses whether registered events fire on press or on release.
    /// </summary>
    public enum EventType
    {
        ButtonDown = 0,
        ButtonUp
    }

    [SerializeField] private EventType _eventType;

    [SerializeField] private bool _useScrollView;

    [SerializeField] private ScrollRect _scrollRect;

    /// <summary>
    /// ボタン拡大率
    /// </summary>
    [SerializeField] private float _scalingSize = 0.9f;

    /// <summary>
    /// 通常カラー
    /// </summary>
    [SerializeField] private Color32 _defaultColor = new Color32(255, 255, 255, 255);

    /// <summary>
    /// 押し込まれたカラー
    /// </summary>
    [SerializeField] private Color32 _pushColor = new Color32(191, 191, 191, 255);

    /// <summary>
    /// 無効状態カラー
    /// </summary>
    [SerializeField] private Color32 _disableColor = new Color32(100, 100, 100, 255);

    /// <summary>
    /// ボタンのUI画像
    /// </summary>
    [SerializeField] private Image _image;

    /// <summary>
    /// ボタンのスケール升
    /// </summary>
    private Vector3 _nativeSize;

    /// <summary>
    /// 押し込みチェック
    /// </summary>
    private bool _isPress;

    /// <summary>
    /// ボタン利用可否チェック
    /// </summary>
    private bool _isEnable = true;

    /// <summary>
    /// 押し込み時のイベントリスト
    /// </summary>
    private List<UnityAction> _eventsList = new List<UnityAction>();

    /// <summary>
    /// 初期化処理が記載
    /// </summary>
    protected void Awake()
    {
        // ボタンの大きさを取得
        _nativeSize = transform.localScale;
    }

    /// <summary>
    /// ボタンを押し込んだ時の処理
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // A disabled button ignores presses entirely, with no scale or color change.
        if (!_isEnable)
        {
            // 無効状態処理
            return;
        }

        if (_useScrollView)
        {
            // Passing a full begin, drag and end sequence lets the enclosing ScrollRect see the
            // press. With _useScrollView set, _scrollRect must be assigned.
            _scrollRect.OnBeginDrag(eventData);
            _scrollRect.OnDrag(eventData);
            _scrollRect.OnEndDrag(eventData);
        }

        // Guards against shrinking and recoloring again on a repeated down event before release or
        // exit.
        if (!_isPress)
        {
            // ボタンを縮小する
            gameObject.transform.localScale = new Vector3(_scalingSize, _scalingSize, _scalingSize);

            // カラー変更
            _image.color = _pushColor;

            _isPress = true;
        }

        if (_eventType == EventType.ButtonDown)
        {
            ButtonRun();
        }
    }

    /// <summary>
    /// ボタンから指を話した時の処理
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        // A button disabled while held keeps its pressed color, and its shrunken size until the
        // pointer exits.
        if (!_isEnable)
        {
            // 無効状態処理
            return;
        }

        // Unity sends the release to the pressed object even when it happens outside, so ButtonUp
        // events fire only while the press was not cancelled by leaving.
        if (_eventType == EventType.ButtonUp && _isPress)
        {
            ButtonRun();
        }

        ReScale();

        // カラー変更
        _image.color = _defaultColor;
    }

    /// <summary>
    /// ボタンの領域外に指が移動した時の処理
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving restores size and cancels the press. The pressed color stays until release.
        ReScale();
    }

    /// <summary>
    /// イベント実行処理
    /// </summary>
    private void ButtonRun()
    {
        // Handlers run in registration order. Adding or removing one during the loop makes the
        // foreach throw.
        foreach (var methods in _eventsList)
        {
            methods.Invoke();
        }
    }

    /// <summary>
    /// ボタンを元の大きさにする
    /// </summary>
    private void ReScale()
    {
        // _nativeSize is captured once in Awake, so any later scale change is overwritten on
        // release.
        gameObject.transform.localScale = _nativeSize;
        _isPress = false;
    }

    /// <summary>
    /// ボタンが押された時に動くように登録
    /// </summary>
    public void AddEvent(UnityAction events)
    {
        // The same handler can be added twice and then runs twice per trigger.
        _eventsList.Add(events);
    }

    /// <summary>
    /// ボタンの処理リスト取得
    /// </summary>
    public List<UnityAction> GetEvent()
    {
        // Returns the live list, so changes to it alter what the button runs.
        return _eventsList;
    }

    /// <summary>
    /// ボタンの処理リストをすべて削除
    /// </summary>
    public void RemoveAllEvents()
    {
        _eventsList.Clear();
    }

    /// <summary>
    /// ボタンの処理リストを削除
    /// </summary>
    public void RemoveEvent(UnityAction events)
    {
        // Removes only the first matching entry.
        if (_eventsList.Find(local => local == events) != null)
            _eventsList.Remove(events);
    }

    /// <summary>
    /// ボタンの無効状態を切り替える
    /// </summary>
    public void SetEnable(bool state)
    {
        _isEnable = state;

        // The null check lets SetEnable run before an image is assigned.
        if (_image != null)
            _image.color = _isEnable ? _defaultColor : _disableColor;
    }

    /// <summary>
    /// ボタン画像の取得 拡張用
    /// </summary>
    public Image GetButtonImage()
    {
        return _image;
    }

}
