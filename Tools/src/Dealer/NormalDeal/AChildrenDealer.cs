/*
 * A normal processor that holds child processors and passes its own transformed output down to
 * them. Subclasses supply HandleData to transform or reject data and HandleInputData to claim
 * keyed values. The base class then runs the children after them. The lifecycle hooks do nothing
 * by default.
 */
using System.Collections.Generic;
using Tools.tools;

namespace Tools.Dealer.NormalDeal
{
    public abstract class AChildrenDealer:INormalDealer
    {
        protected List<INormalDealer> mChildrenDealer = new List<INormalDealer>();

        /**
         * 添加子解析器
         * @param dealer 子解析器
         */
        public void AddChildDealer(INormalDealer dealer)
        {
            mChildrenDealer.Add(dealer);
        }

        public bool DealData(string portName, string data)
        {
            // A null result from the subclass rejects the data. The children are skipped, and
            // returning false also stops the parent chain.
            string newData = HandleData(portName, data);
            if (newData == null)
            {
                return false;
            }

            // Children receive the transformed data in order. The first child that returns false
            // makes this processor return false as well.
            foreach (var dealer in mChildrenDealer)
            {
                if (!dealer.DealData(portName, newData))
                {
                    return false;
                }
            }

            return true;
        }

        /**
         * 处理字典类型的数据
         * 传入参数是字典
         */
        public bool DealData(string portName, Dictionary<string, string> data)
        {
            // Dictionary data follows the same steps: transform it, reject it on null, then pass
            // it to the children in order.
            Dictionary<string, string> newData = HandleData(portName, data);
            if (newData == null)
            {
                return false;
            }

            foreach (var dealer in mChildrenDealer)
            {
                if (!dealer.DealData(portName, newData))
                {
                    return false;
                }
            }

            return true;
        }

        /**
         * 传入数据
         */
        public bool InputData(string portName, string key, object data)
        {
            // 先自己处理, 该自己处理就处理, 不用让后面的执行了
            if (HandleInputData(portName, key, data))
            {
                return true;
            }

            // 自己没有处理, 再让后面的执行
            foreach (var dealer in mChildrenDealer)
            {
                // Children are asked only when this processor did not claim the value. The search
                // is depth first and stops at the first child that claims it.
                if (dealer.InputData(portName, key, data))
                {
                    return true;
                }
            }
            return false;
        }

        /**
         * 初始化数据
         */
        public abstract void InitData(string portName);

        /**
         * 完成处理器
         */
        public abstract void FinishData(string portName);

        /**
         * 处理字符串类型数据
         */
        public abstract string HandleData(string portName, string data);

        /**
         * 处理字典类型数据
         */
        public abstract Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data);

        /**
         * 处理ini文件
         * @param iniFile. ini文件
         */
        public abstract void ParseIniFile(IniFile iniFile);

        /// <summary>
        /// The lifecycle hooks are empty by default and are not forwarded to the children.
        /// </summary>
        public virtual void InitDealer()
        {

        }

        public virtual void InitDealer(string portName)
        {

        }

        public virtual void UnInitDealer()
        {

        }
        public virtual void UnInitDealer(string portName)
        {

        }

        /**
         * 供子类处理需要传入的数据
         */
        public abstract bool HandleInputData(string portName, string key, object data);
    }
}
