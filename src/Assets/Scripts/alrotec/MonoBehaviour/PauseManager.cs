/*
 * Pauses parts of a Unity scene by putting rigidbodies to sleep and disabling behaviours and
 * animators found under registered parent objects, then restores them on resume. Parents come from
 * the m_serchObject Inspector array plus addParentObject, and exclusions come from
 * m_notPauseGameObjects plus addNotObject, both gathered into lists that Start creates. startPause
 * merges in the Inspector entries and runs Pause, which records per parent exactly which
 * components it changed. endPause runs Resume, which undoes only those recorded changes.
 * RigidbodyVelocity keeps a body's velocities so they can be written back after Sleep.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace alrotec
{
    public class RigidbodyVelocity
    {
        public Vector3 velocity;
        public Vector3 angularVeloccity;

        public RigidbodyVelocity(Rigidbody rigidbody)
        {
            this.velocity = rigidbody.velocity;
            this.angularVeloccity = rigidbody.angularVelocity;
        }
    }
    public class PauseManager : Singleton<PauseManager>
    {
        public List<PauseObjectList> m_PauseObjectList;

        [SerializeField]
        bool m_pause;

        public GameObject[] m_notPauseGameObjects;

        public GameObject[] m_serchObject;
        bool m_prevPause;
        List<PauseNotObjectList> m_NotPauseList;

        /// <summary>
        /// One registered parent. The three component arrays stay null until Pause fills them with
        /// what it stopped, and m_rigidbodyVelocities lines up with m_pausingRigidbodies by index.
        /// </summary>
        public class PauseObjectList
        {
            public RigidbodyVelocity[] m_rigidbodyVelocities;
            public Rigidbody[] m_pausingRigidbodies;
            public MonoBehaviour[] m_pausingMonoBehaviours;
            public Animator[] m_pausingAnimator;

            public List<string> m_ClassName;
            public GameObject m_serchParentObject;
        }

        /// <summary>
        /// An exclusion entry. An empty or null script name covers every component on the object;
        /// otherwise it covers only components whose full type name equals it.
        /// </summary>
        public class PauseNotObjectList
        {
            public GameObject m_notPauseGameObject;
            public string m_notPauseScriptName;
        }


        public bool IsPause { get { return m_pause; } }

        /// <summary>
        /// Must run before any add, sub or crear call, since those use the lists created here. It
        /// also replaces any list contents set before it.
        /// </summary>
        void Start()
        {
            m_prevPause = false;
            m_pause = false;
            m_PauseObjectList = new List<PauseObjectList>();
            m_NotPauseList = new List<PauseNotObjectList>();
        }

        /// <summary>
        /// ポーズを開始させる場合はこちらを呼びだしてください。
        /// </summary>
        public void startPause()
        {
            // A second call while paused does nothing, so the recorded state is not overwritten by
            // a Pause that would now see the disabled components as not enabled.
            if (!m_pause)
            {
                m_pause = true;
                // The Inspector entries are appended on every startPause, and endPause leaves the
                // lists as they are. So unless crearParentObject and crearNotObject run between
                // pauses, the same parents and exclusions pile up again.
                createParentObject();
                Pause();

            }
        }

        /// <summary>
        /// addParentObjectを呼びだした時のパーツだけを開放できます
        /// </summary>
        public void endPause()
        {
            if (m_pause)
            {

                Resume();
                m_pause = false;
            }
        }

        /// <summary>
        /// ポーズ中に追加したい時はこちらを呼びだしてください
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="className"></param>
        public void addParentObject(GameObject obj, string className = "")
        {
            bool is_add = false;

            if (obj == null)
            {
                Debug.LogError("addParentObject null object ");
            }

            is_add = true;

            PauseObjectList list = new PauseObjectList();

            list.m_serchParentObject = obj;
            // An empty className adds no name and leaves m_ClassName null.
            if (className != string.Empty)
            {
                if (list.m_ClassName == null)
                {
                    list.m_ClassName = new List<string>();
                }
                list.m_ClassName.Add(className);
            }

            // An entry added while paused has null arrays, so Resume skips it, and it only takes
            // effect at the next startPause.
            m_PauseObjectList.Add(list);


            if (!is_add) Debug.LogError("addParentObject failed ");
        }

        /// <summary>
        /// ポーズ中に追加したい時はこちらを呼びだしてください
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="className"></param>
        public void addParentObject(GameObject obj, string[] className)
        {
            bool is_add = false;

            if (obj == null)
            {
                Debug.LogError("addParentObject null object ");
            }

            is_add = true;

            PauseObjectList list = new PauseObjectList();

            list.m_serchParentObject = obj;
            if (className.Length != 0)
            {
                if (list.m_ClassName == null)
                {
                    list.m_ClassName = new List<string>();
                }
                for (int cou = 0; cou < className.Length; cou++)
                {
                    list.m_ClassName.Add(className[cou]);
                }
            }

            m_PauseObjectList.Add(list);


            if (!is_add) Debug.LogError("addParentObject failed ");
        }

        /// <summary>
        /// 削除したい時はこちらを呼びだしてください
        /// </summary>
        /// <param name="obj"></param>
        public void subParentObject(GameObject obj)
        {
            if (obj == null)
            {
                Debug.LogError("addParentObject null object ");
            }

            for (int i = 0; i < m_PauseObjectList.Count; i++)
            {
                if (m_PauseObjectList[i].m_serchParentObject != null)
                { 
                    if (m_PauseObjectList[i].m_serchParentObject == obj)
                    {
                        // Remove takes out the element at i and shifts later ones down, so i--
                        // makes the next pass re-check the same index; every entry for obj is
                        // removed.
                        m_PauseObjectList.Remove(m_PauseObjectList[i]);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// ポーズ中に止めたくないオブジェクトを追加したい時はこちらを呼びだしてください
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="className"></param>
        public void addNotObject(GameObject obj, string className = "")
        {
            bool is_add = false;

            if (obj == null)
            {
                Debug.LogError("addParentObject null object ");
            }

            is_add = true;

            PauseNotObjectList list = new PauseNotObjectList();

            list.m_notPauseGameObject = obj;
            list.m_notPauseScriptName = className;

            m_NotPauseList.Add(list);


            if (!is_add) Debug.LogError("addParentObject failed ");
        }

        /// <summary>
        /// 削除したい時はこちらを呼びだしてください
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="className"></param>
        public void subNotObject(GameObject obj, string className = "")
        {
            if (obj == null)
            {
                Debug.LogError("addParentObject null object ");
            }

            // Example: with entries (A,"") and (A,"X"), a className of "" removes both, while "X"
            // removes only the second.
            for (int i = 0; i < m_NotPauseList.Count; i++)
            {
                //クラスの指定がなければ単に削除
                if (className == string.Empty && m_NotPauseList[i].m_notPauseGameObject == obj)
                {
                    m_NotPauseList.Remove(m_NotPauseList[i]);
                    i--;

                }//クラス名とオブジェクトがあるなら
                else if (className == m_NotPauseList[i].m_notPauseScriptName && m_NotPauseList[i].m_notPauseGameObject == obj)
                {
                    m_NotPauseList.Remove(m_NotPauseList[i]);
                    i--;
                }
            }
        }

        /// <summary>
        /// ポーズを抜ける時のオブジェクトを消去します
        /// </summary>
        public void crearParentObject()
        {
            m_PauseObjectList.Clear();
        }

        /// <summary>
        /// ポーズを抜けても止めたいオブジェクトを消去します
        /// </summary>
        public void crearNotObject()
        {
            m_NotPauseList.Clear();
        }

        /// <summary>
        /// 自身のInspecterに登録したものを反映させた
        /// </summary>
        void createParentObject()
        {
            int serchObjectNumber = m_serchObject.Length;

            // Null slots in either Inspector array are skipped.
            for (int i = 0; i < serchObjectNumber; i++)
            {
                if (m_serchObject[i] != null)
                {
                    PauseObjectList list = new PauseObjectList();
                    list.m_serchParentObject = m_serchObject[i];
                    m_PauseObjectList.Add(list);
                }
            }

            int notObjectNumber = m_notPauseGameObjects.Length;

            for (int i = 0; i < notObjectNumber; i++)
            {
                if (m_notPauseGameObjects[i] != null)
                {
                    PauseNotObjectList list = new PauseNotObjectList();

                    list.m_notPauseGameObject = m_notPauseGameObjects[i];

                    m_NotPauseList.Add(list);
                }
            }
        }

        /// <summary>
        /// Returns true at the first exclusion entry for obj when className is empty, the entry's
        /// script name is empty or null, or the names are equal. Pause passes each component's full
        /// type name, so a body is checked as UnityEngine.Rigidbody, and script names must be
        /// namespace-qualified to match.
        /// </summary>
        bool checkNotPause(GameObject obj, string className = "")
        {
            bool isRet = false;

            for (int no = 0; no < m_NotPauseList.Count; no++)
            {
                //クラスの指定がなければ単に比較
                if ((className == string.Empty || string.IsNullOrEmpty(m_NotPauseList[no].m_notPauseScriptName)) && m_NotPauseList[no].m_notPauseGameObject == obj)
                {
                    isRet = true;
                    break;

                }//クラス名とオブジェクトがあるなら
                else if (className == m_NotPauseList[no].m_notPauseScriptName && m_NotPauseList[no].m_notPauseGameObject == obj)
                {
                    isRet = true;
                    break;
                }
                else
                {
                    //対象なし
                    isRet = false;
                }
            }

            return isRet;
        }

        void Update()
        {
            if (m_prevPause != m_pause)
            {
                m_prevPause = m_pause;
            }
        }

        void Pause()
        {

            int count = m_PauseObjectList.Count;

            for (int i = 0; i != count; i++)
            {
                // Only bodies that are still awake are taken, so a body already sleeping is left
                // alone and is not woken on resume.
                Predicate<Rigidbody> a = obj => !obj.IsSleeping();
                // GetComponentsInChildren also returns components on the parent object itself.
                m_PauseObjectList[i].m_pausingRigidbodies = Array.FindAll(m_PauseObjectList[i].m_serchParentObject.GetComponentsInChildren<Rigidbody>(), a);
                // Slots for excluded bodies stay null, and Resume uses that null to skip them.
                m_PauseObjectList[i].m_rigidbodyVelocities = new RigidbodyVelocity[m_PauseObjectList[i].m_pausingRigidbodies.Length];
                for (int j = 0; j != m_PauseObjectList[i].m_pausingRigidbodies.Length; j++)
                {
                    string typeName = m_PauseObjectList[i].m_pausingRigidbodies[j].GetType().FullName;
                    if (checkNotPause(m_PauseObjectList[i].m_pausingRigidbodies[j].gameObject, typeName))
                        continue;


                    m_PauseObjectList[i].m_rigidbodyVelocities[j] = new RigidbodyVelocity(m_PauseObjectList[i].m_pausingRigidbodies[j]);
                    // The velocities are saved before Sleep because Resume writes them back after
                    // WakeUp.
                    m_PauseObjectList[i].m_pausingRigidbodies[j].Sleep();
                }

                // Only enabled behaviours other than this manager are recorded. Resume therefore
                // re-enables only what was running, and the manager never disables itself if it
                // sits under a searched parent.
                Predicate<MonoBehaviour> b = obj => obj.enabled && (obj != (MonoBehaviour)this);
                m_PauseObjectList[i].m_pausingMonoBehaviours = Array.FindAll(m_PauseObjectList[i].m_serchParentObject.GetComponentsInChildren<MonoBehaviour>(), b);
                foreach (var n in m_PauseObjectList[i].m_pausingMonoBehaviours)
                {
                    var typeName = n.GetType().FullName;
                    // An excluded behaviour still stays in m_pausingMonoBehaviours. Resume sets it
                    // enabled too, which matches its state when it was recorded.
                    if (checkNotPause(n.gameObject, typeName))
                        continue;


                    n.enabled = false;
                }

                Predicate<Animator> c = obj => obj.enabled && (obj != (UnityEngine.Object)this);
                m_PauseObjectList[i].m_pausingAnimator = Array.FindAll(m_PauseObjectList[i].m_serchParentObject.GetComponentsInChildren<Animator>(), c);
                foreach (var n in m_PauseObjectList[i].m_pausingAnimator)
                {
                    var typeName = n.GetType().FullName;
                    if (checkNotPause(n.gameObject, typeName))
                        continue;


                    n.enabled = false;
                }
            }
        }

        void Resume()
        {
            int count = m_PauseObjectList.Count;

            for (int i = 0; i != count; i++)
            {
                // Entries added after startPause never went through Pause and have null arrays, so
                // they are skipped entirely.
                if (m_PauseObjectList[i].m_pausingRigidbodies == null)
                    continue;

                for (int j = 0; j != m_PauseObjectList[i].m_pausingRigidbodies.Length; j++)
                {
                    if (m_PauseObjectList[i].m_rigidbodyVelocities[j] == null)
                        continue;

                    // The body is woken first and then given the linear and angular velocities
                    // saved in Pause.
                    m_PauseObjectList[i].m_pausingRigidbodies[j].WakeUp();
                    m_PauseObjectList[i].m_pausingRigidbodies[j].velocity = m_PauseObjectList[i].m_rigidbodyVelocities[j].velocity;
                    m_PauseObjectList[i].m_pausingRigidbodies[j].angularVelocity = m_PauseObjectList[i].m_rigidbodyVelocities[j].angularVeloccity;
                }

                foreach (var n in m_PauseObjectList[i].m_pausingMonoBehaviours)
                {
                    n.enabled = true;
                }

                foreach (var n in m_PauseObjectList[i].m_pausingAnimator)
                {
                    n.enabled = true;
                }
            }

        }
    }
}
