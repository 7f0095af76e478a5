// Stand-in for the PayBuild billing SDK: nothing is ever paid here. Pay answers "Fail"; only a
// test's own call (internal, seen by the tests alone) makes it answer "Success".
using System;
using UnityEngine;

namespace PayBuild
{
    public class PayBuildPayManage
    {
        private static PayBuildPayManage instance;
        internal static bool answerSuccessForTest;
        public bool isExited;

        public static PayBuildPayManage Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PayBuildPayManage();
                }
                return instance;
            }
        }

        public void Pay(int payCode, Action<string> callBack)
        {
            Debug.Log("PayBuild.Pay " + payCode);
            callBack(answerSuccessForTest ? "Success" : "Fail");
        }

        public void Exit()
        {
            isExited = true;
            Debug.Log("PayBuild.Exit");
        }
    }
}
