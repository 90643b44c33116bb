/*
 * Downloads one text file from a base URL plus a file name, using a WWW request that runs as a
 * coroutine and is guarded by a timer. loadFromServer starts both the timer and the coroutine.
 * Whichever ends first, the request or the timeout, removes the timer and reports through the
 * callback. Success passes the text and true; failure passes an empty string and false. Both pass
 * the base URL that was used. When _address holds entries, each load takes the next entry in turn
 * and wraps back to the first.
 */
using System.Collections;
using System.Net;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DownLoadFileHttps {
    private string _url;
    private string _resultContent = string.Empty;

    private HttpWebRequest _req;
    private float _timeOut;
    private LoadHttpsOverCallback _loadCallBack;
    private string[] _address;
    private string _fileName;
    private int _loadAddressIndex;
    private bool _isLoadNextAuto;
    private string _fullUrl;
    private WWW _wwwObject = null;
    private Coroutine _loader;
    private readonly string _timerKey = "HttPTimer" + System.Guid.NewGuid();

    public DownLoadFileHttps(string url_,  string fileName_,LoadHttpsOverCallback callBack_, float timeOut_ = 0, bool isLoadNextAuto_ = true) {
        this._url = url_;
        this._timeOut = timeOut_;
        this._fileName = fileName_;
        this._loadCallBack = callBack_;
        this._isLoadNextAuto = isLoadNextAuto_;
    }

    public void loadFromServer() {
        this.loadFromWWW();
    }

    private void loadFromWWW() {
        if (_address != null && _address.Length > 0) {
            _url = _address[_loadAddressIndex];
            _loadAddressIndex++;
            if (_loadAddressIndex >= _address.Length) {
                _loadAddressIndex = 0;
            }
        }

        // The timer key ends in a GUID, so downloaders running at the same time never share or
        // remove each other's timer.
        TimerManager.ins.AddTimer(this, _timerKey, 180, onTimeOutLoadHandler);
        _fullUrl = _url + _fileName;

        _loader = CoroutineManager.ins.StartLoader(beginLoad(_fullUrl));
    }

    private void removeFrame() {
        TimerManager.ins.RemoveTimer(_timerKey);
    }

    //超时 链接不上 加载下一个地址
    private void onTimeOutLoadHandler() {
        this.removeFrame();
        // An empty result means no success has been recorded. The error callback fires only while
        // the request object still exists, so a request that already finished and was disposed is
        // not reported a second time.
        if (_resultContent == string.Empty) {
            if (_wwwObject != null) { _wwwObject.Dispose(); _wwwObject = null; errorHandler(_url); }
            CoroutineManager.ins.StopCoroutine(_loader);
        }
    }

    private IEnumerator beginLoad(string url_) {
        _wwwObject = new WWW(url_);
        _wwwObject.threadPriority = UnityEngine.ThreadPriority.Normal;
        yield return _wwwObject;
        this.removeFrame();

        // A download succeeds only when there is no error, the request is done and text is
        // present; every other outcome takes the error path with the same base URL.
        if (_wwwObject != null && _wwwObject.error == null && _wwwObject.isDone && _wwwObject.text != null) {
            _resultContent = _wwwObject.text;
            _wwwObject.Dispose();
            _wwwObject = null;
            onDelayCallSuccess();
        }else{
            if (_wwwObject != null) { _wwwObject.Dispose(); _wwwObject = null; }
            errorHandler(_url);
        }

        CoroutineManager.ins.StopCoroutine(_loader);
    }

    //延迟回调成功
    private void onDelayCallSuccess() {
        this.successHandler(_resultContent, _url);
    }

    private void successHandler(string content_, string serverUrl_) {
        this.clean();
        if (_loadCallBack != null) this._loadCallBack(content_, true, serverUrl_);
    }

    private void errorHandler(string serverUrl_) {
        this.clean();
        if (_loadCallBack != null) this._loadCallBack(string.Empty, false, serverUrl_);
    }

    public void clean() {
        if (_req != null) {
            _req.Abort();
            _req = null;
        }
    }
}
