/*
 * Runs incoming port data through a chain of processors. An optional init processor decides
 * whether every normal processor should reset its per-port state. The normal processors then
 * handle the data in the order they were added. An optional tail processor decides whether they
 * should all finish. Plain strings and string dictionaries pass through the same chain, and
 * InputData offers keyed values to the normal processors until one accepts them. Processors are
 * registered first, and InitIniFile then hands them the configuration once.
 */
using System;
using System.Collections.Generic;
using CommonTools;
using Tools.Dealer.InitDeal;
using Tools.Dealer.NormalDeal;
using Tools.Dealer.TailDeal;
using Tools.tools;

namespace Tools.Dealer
{
    public class DealerManager
    {
        private const string TAG = "DealerManager";

        /// <summary>
        /// Guards InitIniFile, so configuration is parsed only on the first call. Processors added
        /// after that call never receive it.
        /// </summary>
        private bool mIsInitIniFile = false;
        private IInitDealer mInitDealer;
        private ITailDealer mTailDealer;
        private List<INormalDealer> mDealerList = new List<INormalDealer>();

        /**
         * 初始化ini文件
         */
        public void InitIniFile(IniFile iniFile)
        {
            if (mIsInitIniFile)
            {
                return;
            }

            if(mInitDealer != null)
            {
                mInitDealer.ParseIniFile(iniFile);
            }

            foreach (var dealer in mDealerList)
            {
                dealer.ParseIniFile(iniFile);
            }
            mIsInitIniFile = true;
        }

        /**
         * 添加第一个处理器
         * 只能有一个初始的处理器
         */
        public void AddIniDealer(IInitDealer dealer)
        {
            // Replaces any earlier init processor, so only the last one set is used.
            this.mInitDealer = dealer;
        }

        /**
         * 添加普通处理器, 可以添加多个
         */
        public bool AddNormalDealer(INormalDealer idealer)
        {
            // mDealerList is assigned once at construction and never set to null in this class, so
            // this adds the processor and returns true.
            if (mDealerList != null)
            {
                mDealerList.Add(idealer);
                return true;
            }
            return false;
        }

        /**
        * 添加最后一个处理器
        * 只能有一个最后的处理器
        */
        public void AddTailDealer(ITailDealer dealer)
        {
            // Replaces any earlier tail processor, so only the last one set is used.
            this.mTailDealer = dealer;
        }

        /**
        * 设置所有的处理器初始化
        */
        public void InitNormalDealer()
        {
            foreach (INormalDealer dealer in mDealerList)
            {
                dealer.InitDealer();
            }
        }

        /**
        * 设置所有的处理器初始化
        */
        public void InitNormalDealer(string portName)
        {
            foreach (INormalDealer dealer in mDealerList)
            {
                dealer.InitDealer(portName);
            }
        }

        /// <summary>
        /// Both UnInit overloads forward to every normal processor in order, just as the
        /// InitNormalDealer overloads do.
        /// </summary>
        public void UnInitDealer()
        {
            foreach (INormalDealer dealer in mDealerList)
            {
                dealer.UnInitDealer();
            }
        }

        public void UnInitDealer(string portName)
        {
            foreach (INormalDealer dealer in mDealerList)
            {
                dealer.UnInitDealer(portName);
            }
        }

        /**
         * 处理数据
         * 传入参数是字符串
         * @param data: 传入的数据
        */
        public void DealData(string portName, string data)
        {
            // 判断第一步
            if (mInitDealer != null)
            {
                // The init check runs before the data is dealt, so processors reset their per-port
                // state before they see this data.
                if (mInitDealer.IsNeedInit(portName, data))
                {
                    foreach (INormalDealer dealer in mDealerList)
                    {
                        dealer.InitData(portName);
                    }
                }
            }

            // A processor returning false stops the chain, and later processors do not see this
            // data. The tail check below still runs.
            foreach (var dealer in mDealerList)
            {
                if (!dealer.DealData(portName, data))
                {
                    break;
                }
            }

            if (mTailDealer != null)
            {
                // The finish check runs after the processors have handled the data, so they finish
                // with this data already included.
                if (mTailDealer.IsNeedFinish(portName, data))
                {
                    foreach (INormalDealer dealer in mDealerList)
                    {
                        dealer.FinishData(portName);
                    }
                }
            }
        }

        /**
         * 处理数据
         * 传入参数是字典
         * @param data: 传入的数据
         */
        public void DealData(string portName, Dictionary<string, string> data)
        {
            // 判断第一步
            if (mInitDealer != null)
            {
                // Same three steps as the string overload, with the dictionary passed to each
                // check and processor.
                if (mInitDealer.IsNeedInit(portName, data))
                {
                    foreach (INormalDealer dealer in mDealerList)
                    {
                        dealer.InitData(portName);
                    }
                }
            }

            foreach (var dealer in mDealerList)
            {
                if (!dealer.DealData(portName, data))
                {
                    break;
                }
            }

            if (mTailDealer != null)
            {
                if (mTailDealer.IsNeedFinish(portName, data))
                {
                    foreach (INormalDealer dealer in mDealerList)
                    {
                        dealer.FinishData(portName);
                    }
                }
            }
        }

        /**
         * 向解析器传入数据
         * @param portName 端口号
         * @param key 传入数据的的标识符
         * @param data 传入到解析器中的数据
         */
        public void InputData(string portName, string key, object data)
        {
            int i = 0;
            Console.WriteLine("DealerManager InputData");
            foreach (var dealer in mDealerList)
            {
                Console.WriteLine("DealerManager InputData " + i);
                i++;
                // The first processor that accepts the keyed value ends the search. If none
                // accepts it, the value is ignored.
                if (dealer.InputData(portName, key, data))
                {
                    return;
                }
            }
        }
    }
}
