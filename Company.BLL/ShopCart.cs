/*
 * Shopping-cart operations forward to the data layer's ShopCart class with a new object per call,
 * and every method carries the AjaxPro attribute so client script can call it directly.
 */
#region ShopCart

using System.Data;

namespace Company.BLL
{
    public class ShopCart
    {

        /// <summary>
        /// 修改数量
        /// </summary>
        [AjaxPro.AjaxMethodAttribute]
        public string UpShopCartNum(int ShopCartId, int Num)
        {
            // Num goes through unchecked, so zero or negative quantities reach the data layer as
            // given.
            return new Company.DAL.ShopCart().UpShopCartNum(ShopCartId, Num).ToString();
        }
        /// <summary>
        /// 移除商品
        /// </summary>
        [AjaxPro.AjaxMethodAttribute]
        public string DelShopCart(string Remark)
        {
            return new Company.DAL.ShopCart().DelShopCart(Remark).ToString();
        }
        /// <summary>
        /// 加入购物车
        /// </summary>
        [AjaxPro.AjaxMethodAttribute]
        public string InsShopCart(string UserID, int ShopID, int TotalNum)
        {
            // UserID is a string while ShopID and TotalNum are both ints, so their order must
            // match the data-layer call.
            return new Company.DAL.ShopCart().InsShopCart(UserID, ShopID, TotalNum).ToString();
        }
        /// <summary>
        /// 显示购物车
        /// </summary>
        [AjaxPro.AjaxMethodAttribute]
        public DataTable ShopCartPage(string ReMark, int pageindex, int pagesize)
        {
            return new Company.DAL.ShopCart().ShopCartPage(ReMark, pageindex, pagesize);
        }
    }
}
#endregion
