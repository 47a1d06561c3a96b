/*
 * On load, fills a list with 1000 pseudo-random number strings and starts two named threads that
 * run the same loop. Each pass takes the lock on the page, writes and removes the list's first
 * item, then sleeps briefly. When a removal empties the list, OnNumberClear's handler writes a
 * completion message, aborts the other thread and then the current one. Page_Load waits on both
 * threads with Join.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;



public class test_morethread : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        ThreadDemo(1000);//这里调用了线程开始函数，输入的1000是项目ArrayList的个数
        // Run never returns normally, so Join waits here until the handler's aborts end both
        // threads.
        threadOne.Join();
        threadTwo.Join();
    }

    //定义变量，下面分别是线程1，线程2，将要进行操作的数组集合
    private Thread threadOne;
    private Thread threadTwo;
    private ArrayList stringList;
    //这里定义了一个事件，其真正的实现在本文后面
    private event EventHandler OnNumberClear;
    //按照书中所说，这里有一个启动线程的函数
    public void Action()//启动线程的方法
    {
        threadOne.Start();
        threadTwo.Start();
    }
    //这是一个方法，run方法，实现操作集合，直接复制书中的，书中解释的挺详细
    private void Run()//线程操作的方法 
    {
        //lock语句是 Monitor 类的一种简写提供。
        //Monitor 类通过向单个线程授予对象锁来控制对对象的访问。
        //对象锁提供限制访问代码块的能力，通常是代码的关键部分。
        //在关键代码部分执行期间，拥有对象锁的线程是唯一可以执行该部分的线程。
        //所有其他线程都被阻止执行该部分，直到拥有锁的线程释放锁
        string retString = null;
        while (true)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //判断集合的个数是不是为0，如果为0则是空的，触发事件输出运行完毕
                retString = (string)stringList[0];

                Response.Write(Thread.CurrentThread.Name + "删除了" + retString);

                stringList.RemoveAt(0);
                if (stringList.Count == 0)
                {
                    // Raised while the lock is held, so aborting the current thread in the handler
                    // unwinds through the finally below and releases the lock.
                    OnNumberClear(this, new EventArgs());
                }
            }
            finally
            {
                // Released on every way out, the thread's own abort included.
                System.Threading.Monitor.Exit(this);
            }
            //(long millisecondsTimeout)方法暂停当前线程指定的毫秒数
            //参数为0代表不等待 
            Thread.Sleep(5);
        }
    }
    //依据书上所言，触发事件后，将要进行的操作
    public void ThreadDemo_OnNumberClear(object sender, EventArgs e)
    {
        Response.Write("执行完了，停止了所有线程的执行。");
        (Thread.CurrentThread == threadOne ? threadTwo : threadOne).Abort();
        Thread.CurrentThread.Abort();
    }
    //这个方法的作用就是实现将一个个幸运数字传入集合类 
    public void ThreadDemo(int number)
    {  
       // The fixed seed makes every request produce the same sequence of numbers.
       Random random = new Random(1000000);
        stringList = new ArrayList(number);
        for (int i = 0; i < number; i++)
        {
            stringList.Add(random.Next().ToString());
        }

        threadOne = new Thread(new ThreadStart(this.Run));
        threadTwo = new Thread(new ThreadStart(this.Run));
        threadOne.Name = "线程1";
        threadTwo.Name = "线程2";
        // Subscribed before the threads start, because Run raises OnNumberClear without a null
        // check.
        OnNumberClear += new EventHandler(ThreadDemo_OnNumberClear);
        threadOne.Start();
        threadTwo.Start();
    }
}
