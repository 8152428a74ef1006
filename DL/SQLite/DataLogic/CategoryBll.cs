/*
 * Forwards category reads and writes to CategoryDal without adding checks or conversions. Each
 * method creates its own CategoryDal, so nothing is shared between calls. Whatever the data layer
 * returns or throws reaches the caller unchanged, including the result of GetCategoryByID and
 * GetCategoryByName when no category matches.
 */
using System.Collections.Generic;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;

namespace Galvitix.LabelManagement.DL.SQLite.DataLogic
{
    public class CategoryBll
    {
        /// <summary>
        /// 获取标签类别
        /// </summary>
        /// <returns></returns>
        public List<Category> GetCategory()
        {
            CategoryDal categoryDal = new CategoryDal();
            return categoryDal.GetCategory();
        }
        
        /// <summary>
        /// 新增标签类别
        /// </summary>
        /// <param name="item"></param>
        public void AddCategory(Category item)
        {
            CategoryDal categoryDal = new CategoryDal();
            categoryDal.AddCategory(item);
        }

        /// <summary>
        /// 编辑标签类别
        /// </summary>
        /// <param name="item"></param>
        public void EditCategory(Category item)
        {
            CategoryDal categoryDal = new CategoryDal();
            categoryDal.EditCategory(item);
        }

        /// <summary>
        /// 删除标签类别
        /// </summary>
        /// <param name="item"></param>
        public void DeleteCategory(Category item)
        {
            CategoryDal categoryDal = new CategoryDal();
            // The whole Category object is handed to CategoryDal.DeleteCategory, not just its Id.
            categoryDal.DeleteCategory(item);
        }

        /// <summary>
        /// 根据ID获取类别
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Category GetCategoryByID(int id)
        {
            CategoryDal categoryDal = new CategoryDal();
            return categoryDal.GetCategoryByID(id);
        }

        /// <summary>
        /// 根据类别名称获取类别
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public Category GetCategoryByName(string categoryName)
        {
            CategoryDal categoryDal = new CategoryDal();
            return categoryDal.GetCategoryByName(categoryName);
        }
    }
}
