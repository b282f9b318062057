/*
 * Supplies the code and name lists the application displays, each wrapped in a BusTableMapping.
 * Some properties build the mapping from one of the table-name constants plus a code column and a
 * name column. Others start from an empty mapping and add fixed rows, each holding a code string
 * and its Chinese label. Every property getter constructs a new mapping on each read and never
 * reuses an earlier one. Many lists begin with a 全部 (All) row whose code is a sentinel: -1, 9 or
 * 19 depending on the list. The sentinel must not be mistaken for a real state code.
 */
using System.Data;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    ///   静态类，需要显示的TABLE,返回，
    /// </summary>
    public class BusBaseCodeHandle
    {
        /// <summary>
        /// 卷烟品牌代码
        /// </summary>
        public const string CIG_BRAND_TABLENAME = "CL_CIG_BRAND";
        /// <summary>
        /// 零售户分拣关联信息代码
        /// </summary>
        public const string RETAILER_MAPPING_TABLENAME = "CL_RETAILER_MAPPING";
        /// <summary>
        /// 配送中心代码
        /// </summary>
        public const string SORT_CENTER_TABLENAME = "CL_SORT_CENTER";
        /// <summary>
        /// 配送系统代码
        /// </summary>
        public const string SORT_SYS_TABLENAME = "CL_SORT_SYS";
        /// <summary>
        /// 配送线路代码
        /// </summary>
        public const string SORT_LINE_TABLENAME = "CL_SORT_LINE";
        /// <summary>
        /// 配送线路代码
        /// </summary>
        public const string DIST_LINE_TABLENAME = "SC_DIST_LINE_RC";
        /// <summary>
        /// 中烟公司行政域对照代码
        /// </summary>
        public const string ORGANIZATION_TABLENAME = "CL_ORG_CODE";
        #region 静态类，只是为显示用 ShowDataSource
        /// <summary>
        /// Backing fields for the properties below. Each getter that has a field assigns a newly
        /// built mapping to it and then returns that field. Nothing else in this class reads these
        /// fields, so a field only remembers the mapping from the most recent read.
        /// </summary>
        private static BusTableMapping _cigBrandMapping = null; 	//卷烟品牌
        private static BusTableMapping _retailerMapping = null; 	//零售户码
        private static BusTableMapping _sortCenterMapping = null; 	//包装中心
        private static BusTableMapping _sortSysMapping = null; 	    //包装系统
        private static BusTableMapping _sortLineMapping = null; 	//包装线路
        private static BusTableMapping _batchTypeMapping = null;	//批次类型
        private static BusTableMapping _cigFlagMapping = null;		//卷烟标记
        private static BusTableMapping _stmaBoolMapping = null;     //是否
        private static BusTableMapping _sendStateMapping = null;    //发送状态
        private static BusTableMapping _distLineMapping = null;     //配送线路
        private static BusTableMapping _cigInfoStateMapping = null;//计划明细生成状态
        private static BusTableMapping _batchCigRelateStateMapping = null;//批次烟关联状态
        private static BusTableMapping _cigRelateStateMapping = null;//卷烟关联状态
        /// <summary>
        /// Written by both BatchStateMapping and BatchStateSearchMapping, so it holds whichever of
        /// the two lists was built last. Each getter returns the object it has just built, so the
        /// shared field does not change what either caller gets.
        /// </summary>
        private static BusTableMapping _batchStateMapping = null; //批次状态
        private static BusTableMapping _orderStateMapping = null; //订单的状态
        private static BusTableMapping _orderReportStateMapping = null;//订单回送状态1:已回送，0:未回送
        private static BusTableMapping _orderSendStateMapping = null; //发送状态
        private static BusTableMapping _orderBarReportStateMapping = null;//订单条码回送状态
        private static BusTableMapping _useStateMapping = null; //启用状态
        private static BusTableMapping _reportStateMapping = null; //状态回送记录表
        private static BusTableMapping _barCarrierMapping = null;//载体类型
        private static BusTableMapping _operationLogMapping = null;//操作类型
        private static BusTableMapping _tempOrderStateMapping = null;//临时订单状态
        private static BusTableMapping _seriesNameapping = null;//品牌名称
        private static BusTableMapping _isStrangeMapping = null; //是否查询异常数据
        private static BusTableMapping _provinceMapping = null;//省份
        private static BusTableMapping _wareHouseType = null;//仓库类型 0暂存库1实体库
        private static BusTableMapping _isDefaultOrder = null;//是否是默认订单0是1否

        //卷烟品牌
        public static BusTableMapping CigBrandMapping
        {
            // Constructs the brand list from the brand table constant, with CB_CODE as the code
            // column and CB_NAME as the name column. Unlike the sort-line and distribution-line
            // lists, no All row is added, so every entry comes from the table.
            get
            {
                    _cigBrandMapping = new BusTableMapping(CIG_BRAND_TABLENAME,
                                                           "CB_CODE", "CB_NAME");
                return _cigBrandMapping;
            }
        }
        /// <summary>
        /// 零售户
        /// </summary>
        public static BusTableMapping RetailerMapping
        {
            get
            {
                    // Uses RM_CUST_CODE and RM_CUST_NAME of the retailer mapping table as the code
                    // and name pair. The mapping is returned exactly as the constructor built it,
                    // with no extra rows.
                    _retailerMapping = new BusTableMapping(RETAILER_MAPPING_TABLENAME,
                                                             "RM_CUST_CODE", "RM_CUST_NAME");

                return _retailerMapping;
            }
        }

        /// <summary>
        /// 包装中心
        /// </summary>
        public static BusTableMapping SortCenterMapping
        {
            get
            {
                    // Builds the sort-center list from SC_CODE and SC_NAME. It adds no rows of its
                    // own and is rebuilt on every read.
                    _sortCenterMapping = new BusTableMapping(SORT_CENTER_TABLENAME,
                                                             "SC_CODE", "SC_NAME");

                return _sortCenterMapping;
            }
        }

        /// <summary>
        /// 包装系统
        /// </summary>
        public static BusTableMapping SortSysMapping
        {
            get
            {
                    // Builds the sort-system list from SS_CODE and SS_NAME. It follows the same
                    // pattern as the center list: constructed fresh and returned without an All
                    // row.
                    _sortSysMapping = new BusTableMapping(SORT_SYS_TABLENAME,
                                                          "SS_CODE", "SS_NAME");

                return _sortSysMapping;
            }
        }

        /// <summary>
        /// 包装线路
        /// </summary>
        public static BusTableMapping SortLineMapping
        {
            get
            {
                    // Display version of the sort-line list. After the mapping is built from
                    // SL_CODE and SL_NAME, a 全部 (All) row with code "-1" is placed in front of the
                    // rows the table already holds.
                    _sortLineMapping = new BusTableMapping(SORT_LINE_TABLENAME,
                                                          "SL_CODE", "SL_NAME");
                    // NewRow only creates a detached row with the table's schema. Assigning values
                    // by column name throws ArgumentException if Tables[0] has no SL_CODE or
                    // SL_NAME column, so these names must stay identical to the ones passed to the
                    // constructor.
                    DataRow aRow=_sortLineMapping.Data.Tables[0].NewRow();
                    aRow["SL_CODE"] = "-1";
                    aRow["SL_NAME"] = "全部";
                    // Inserting at index 0 puts All at the top. Rows.Add would have appended it
                    // after the loaded lines instead, and without this call the new row would not
                    // be part of the table at all. Example: a table holding lines A and B becomes
                    // All, A, B.
                    _sortLineMapping.Data.Tables[0].Rows.InsertAt(aRow, 0);
                return _sortLineMapping;
            }
        }

        /// <summary>
        /// 包装线路
        /// </summary>
        public static BusTableMapping SortLineRegisterMapping
        {
            get
            {
                // Same source table and columns as SortLineMapping, but without the All row, so
                // every entry is a real sort line. The mapping is kept in no field and is simply
                // returned.
                return new BusTableMapping(SORT_LINE_TABLENAME,
                                                       "SL_CODE", "SL_NAME");
            }
        }

        /// <summary>
        /// 批次类型
        /// </summary>
        public static BusTableMapping BatchTypeMapping
        {
            get
            {
                    // Fixed list in the order -1 全部 (All), 0 正常批次 (normal batch), 1 换货批次 (exchange
                    // batch). The parameterless constructor supplies a mapping whose
                    // Data.Tables[0] takes two-value rows.
                    _batchTypeMapping = new BusTableMapping();
                    // Rows.Add with an object array fills columns by position: the first value
                    // goes to the first column and the second to the second. In every fixed row of
                    // this class, the code string comes first and the label second.
                    _batchTypeMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "-1",
                                                                                  "全部"
                                                                           });

                    // Code 0 is the normal batch type. The order of the Rows.Add calls is the
                    // order in which the entries are listed.
                    _batchTypeMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "正常批次"
                                                                           });

                    _batchTypeMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "换货批次"
                                                                           });

                return _batchTypeMapping;
            }
        }

        /// <summary>
        /// 批次类型
        /// </summary>
        public static BusTableMapping BatchTypeRegisterMapping
        {
            get
            {

                // Same two batch types as BatchTypeMapping without the -1 All row, so the list
                // holds only the real values 0 and 1. The mapping lives in a local variable and is
                // not stored in any field.
                BusTableMapping aRes = new BusTableMapping();
                aRes.Data.Tables[0].Rows.Add(new object[] {
                                                                              "0",
                                                                              "正常批次"
                                                                       });

                aRes.Data.Tables[0].Rows.Add(new object[] {
                                                                              "1",
                                                                              "换货批次"
                                                                       });

                return aRes;
            }
        }

        /// <summary>
        /// 处理结果
        /// </summary>
        public static BusTableMapping ProcStateRegisterMapping
        {
            get
            {
                // Two fixed entries: 0 means 处理成功 (processing succeeded) and 1 means 处理失败
                // (processing failed). There is no All row and no backing field.
                BusTableMapping aRes = new BusTableMapping();
                aRes.Data.Tables[0].Rows.Add(new object[] {
                                                                              "0",
                                                                              "处理成功"
                                                                       });

                aRes.Data.Tables[0].Rows.Add(new object[] {
                                                                              "1",
                                                                              "处理失败"
                                                                       });

                return aRes;
            }
        }

        /// <summary>
        /// 卷烟标记
        /// </summary>
        public static BusTableMapping CigFlagMapping
        {
            get
            {
                    // Two-entry list in which code 1 is 非整件（条烟）(not a full case, cartons) and code
                    // 0 is 整件 (full case). Rows are added 1 before 0, so that is the order they
                    // appear in.
                    _cigFlagMapping = new BusTableMapping();
                    _cigFlagMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "非整件（条烟）"
                                                                           });

                    _cigFlagMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "整件"
                                                                           });

                return _cigFlagMapping;
            }
        }

        /// <summary>
        /// 是否
        /// </summary>
        public static BusTableMapping StmaBoolMapping
        {
            get
            {
                    // Three rows: 9 for All, 0 for 是 (yes) and 1 for 否 (no). Here 0 means yes, so
                    // converting a boolean to these codes must map true to "0", not "1".
                    _stmaBoolMapping = new BusTableMapping();

                    // The All row is added first so it becomes the top entry. Its code 9 lies
                    // outside the 0 and 1 range of the real values.
                    _stmaBoolMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "9",
                                                                                  "全部"
                                                                           });
                    _stmaBoolMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "是"
                                                                           });
                    _stmaBoolMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "否"
                                                                           });
                return _stmaBoolMapping;
            }
        }

        /// <summary>
        /// Same three entries as StmaBoolMapping (9 All, 0 yes, 1 no), but written to its own
        /// field. The two lists therefore never share an object.
        /// </summary>
        public static BusTableMapping IsStrangeMapping
        {
            get
            {
                // Unlike most getters, the mapping is assigned here and filled immediately, with
                // the All row first.
                _isStrangeMapping = new BusTableMapping();

                _isStrangeMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                              "9",
                                                                              "全部"
                                                                       });
                _isStrangeMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                              "0",
                                                                              "是"
                                                                       });
                _isStrangeMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                              "1",
                                                                              "否"
                                                                       });
                return _isStrangeMapping;
            }
        }

        /// <summary>
        /// 发送状态
        /// </summary>
        public static BusTableMapping SendStateMapping
        {
            get
            {
                    // Send-state list: -1 All, 0 未发送 (not sent), 1 发送中 (sending), 2 已发送 (sent).
                    // OrderSendStateMapping uses code 3 rather than 2 for 已发送, so the two lists
                    // are not interchangeable.
                    _sendStateMapping = new BusTableMapping();

                    // The -1 sentinel keeps the All entry apart from the real state codes 0 to 2.
                    _sendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "-1",
                                                                                  "全部"
                                                                           });
                    _sendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未发送"
                                                                           });

                    _sendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "发送中"
                                                                           });
                    _sendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "2",
                                                                                  "已发送"
                                                                           });
                return _sendStateMapping;
            }
        }

        /// <summary>
        /// 配送线路
        /// </summary>
        public static BusTableMapping DistLineMapping
        {
            get
            {
                    // Built like SortLineMapping. The mapping is constructed from DLR_CODE and
                    // DLR_NAME of the distribution-line table constant, then a -1 All row is put
                    // in front.
                    _distLineMapping = new BusTableMapping(DIST_LINE_TABLENAME,
                                                             "DLR_CODE", "DLR_NAME");
                    // The column names given to the row indexer must match the DLR_CODE and
                    // DLR_NAME passed to the constructor. A missing column makes the indexer throw
                    // ArgumentException.
                    DataRow aRow = _distLineMapping.Data.Tables[0].NewRow();
                    aRow["DLR_CODE"] = "-1";
                    aRow["DLR_NAME"] = "全部";
                    // Index 0 rather than Rows.Add keeps All as the first item, ahead of every
                    // loaded line.
                    _distLineMapping.Data.Tables[0].Rows.InsertAt(aRow, 0);

                return _distLineMapping;
            }
        }

        /// <summary>
        /// 配送线路
        /// </summary>
        public static BusTableMapping DistLineRegisterMapping
        {
            get
            {
                // Distribution lines without the All row. A new mapping is built on each read and
                // not kept in any field.
                return new BusTableMapping(DIST_LINE_TABLENAME,
                                                       "DLR_CODE", "DLR_NAME");
            }
        }

        /// <summary>
        /// 计划明细派生状态
        /// </summary>
        public static BusTableMapping CigInfoStateMapping
        {
            get
            {
                // Derivation state of plan details: 9 for All, 0 未派生完成 (not fully derived) and 1
                // 已派生完成 (fully derived).
                _cigInfoStateMapping = new BusTableMapping();

                    _cigInfoStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "9",
                                                                                  "全部"
                                                                           });
                    _cigInfoStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未派生完成"
                                                                           });

                    _cigInfoStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "已派生完成"
                                                                           });
             
                return _cigInfoStateMapping;
            }
        }
        /// <summary>
        /// 批次的关联状态
        /// </summary>
        public static BusTableMapping BatchCigRelateStateMapping
        {
            get
            {
                // Batch relation state: -1 All, 0 未关联 (not linked), 1 部分已关联 (partly linked), 2
                // 已关联完成 (fully linked). The codes rise with the degree of linking.
                _batchCigRelateStateMapping = new BusTableMapping();

                    _batchCigRelateStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "-1",
                                                                                  "全部"
                                                                           });
                    _batchCigRelateStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未关联"
                                                                           });

                    _batchCigRelateStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "部分已关联"
                                                                           });
                    _batchCigRelateStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "2",
                                                                                  "已关联完成"
                                                                           });
                return _batchCigRelateStateMapping;
            }
        }

        /// <summary>
        /// 卷烟关联状态
        /// </summary>
        public static BusTableMapping CigRelateStateMapping
        {
            get
            {
                    // Per-cigarette relation state with only 0 未关联 and 1 已关联. Unlike the
                    // batch-level list, it has no All row and no partial state.
                    _cigRelateStateMapping = new BusTableMapping();

                    _cigRelateStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未关联"
                                                                           });

                    _cigRelateStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "已关联"
                                                                           });

                return _cigRelateStateMapping;
            }
        }

        /// <summary>
        /// 批次状态
        /// </summary>
        public static BusTableMapping BatchStateMapping
        {
            get
            {

                // Batch state list with one row for each of the codes 0, 1, 2 and 3, added in
                // ascending order, and no All row. It writes the same field as
                // BatchStateSearchMapping.
                _batchStateMapping = new BusTableMapping();
                    _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未开始"
                                                                           });
                    _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "未开始"
                                                                           });

                    _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "2",
                                                                                  "正打印"
                                                                           });
                    _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "3",
                                                                                  "已完成"
                                                                           });
          

                return _batchStateMapping;
            }
        }


        /// <summary>
        /// 批次查询条件状态
        /// </summary>
        public static BusTableMapping BatchStateSearchMapping
        {
            get
            {

                // Search version of the batch states. It starts with a -1 All row, then adds codes
                // 1 未开始 (not started), 2 正打印 (printing) and 3 已完成 (finished). No row here has code
                // 0.
                _batchStateMapping = new BusTableMapping();
                // The mapping is assigned to the field shared with BatchStateMapping. The object
                // returned is still the one filled in this call.
                _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                              "-1",
                                                                              "全部"
                                                                       });
                _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                              "1",
                                                                              "未开始"
                                                                       });

                _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                              "2",
                                                                              "正打印"
                                                                       });
                _batchStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                              "3",
                                                                              "已完成"
                                                                       });


                return _batchStateMapping;
            }
        }

        /// <summary>
        /// 订单的状态
        /// </summary>
        public static BusTableMapping OrderStateMapping
        {
            get
            {
                // Order state: -1 All, 0 未开始 (not started), 1 正打印 (printing), 2 订单已切换 (order
                // switched), 3 批次已完成 (batch finished). "Not started" and "printing" use codes 0
                // and 1 here, against 1 and 2 in BatchStateSearchMapping, so order and batch codes
                // cannot be compared directly.
                _orderStateMapping = new BusTableMapping();

                    _orderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "-1",
                                                                                  "全部"
                                                                           });
                    _orderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未开始"
                                                                           });

                    _orderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "正打印"
                                                                           });
                    _orderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "2",
                                                                                  "订单已切换"
                                                                           });
                    _orderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "3",
                                                                                  "批次已完成"
                                                                           });

                return _orderStateMapping;
            }
        }

        /// <summary>
        /// 订单回送状态
        /// </summary>
        public static BusTableMapping OrderReportStateMapping
        {
            get
            {
                // Report-back state of orders: -1 All, 0 未回送 (not reported back), 1 已回送 (reported
                // back).
                _orderReportStateMapping = new BusTableMapping();

                    _orderReportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "-1",
                                                                                  "全部"
                                                                           });
                    _orderReportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未回送"
                                                                           });

                    _orderReportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "已回送"
                                                                           });
                return _orderReportStateMapping;
            }
        }

        /// <summary>
        /// 订单发送状态
        /// </summary>
        public static BusTableMapping OrderSendStateMapping
        {
            get
            {
                // Order send state: -1 All, 0 未发送 (not sent), 1 发送中 (sending), then 3 已发送 (sent).
                // No row here has code 2, unlike SendStateMapping, where 2 means sent.
                _orderSendStateMapping = new BusTableMapping();

                    _orderSendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "-1",
                                                                                  "全部"
                                                                           });
                    _orderSendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未发送"
                                                                           });

                    _orderSendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "发送中"
                                                                           });
                    // The sent state is code "3" in this list, so a comparison for 已发送 on orders
                    // has to use 3.
                    _orderSendStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "3",
                                                                                  "已发送"
                                                                           });

                return _orderSendStateMapping;
            }
        }

        /// <summary>
        /// 订单条码回送状态
        /// </summary>
        public static BusTableMapping OrderBarReportStateMapping
        {
            get
            {
                    // Barcode report-back state with 0 未回送 and 1 已回送, and no All row.
                    _orderBarReportStateMapping = new BusTableMapping();

                    _orderBarReportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未回送"
                                                                           });

                    _orderBarReportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "已回送"
                                                                           });
                return _orderBarReportStateMapping;
            }
        }

        /// <summary>
        /// 启用状态
        /// </summary>
        public static BusTableMapping UseStateMapping
        {
            get
            {
                    // Use state where 0 is 启用 (enabled) and 1 is 停用 (disabled), so code 0 is the
                    // active state. There is no All row.
                    _useStateMapping = new BusTableMapping();

                    _useStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "启用"
                                                                           });

                    _useStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "停用"
                                                                           });
                return _useStateMapping;
            }
        }

        /// <summary>
        /// 回送状态
        /// </summary>
        public static BusTableMapping ReportStateMapping
        {
            get
            {
                    // Report state list whose All row uses code 19, not the -1 or 9 used
                    // elsewhere, followed by 0 未回送 and 1 已回送. Code that checks for the All entry
                    // of this list has to test for "19".
                    _reportStateMapping = new BusTableMapping();

                    _reportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "19",
                                                                                  "全部"
                                                                           });
                    _reportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "未回送"
                                                                           });

                    _reportStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "已回送"
                                                                           });
                return _reportStateMapping;
            }
        }

        /// <summary>
        /// 载体类型
        /// </summary>
        public static BusTableMapping BarCarrierMapping
        {
            get
            {
                    // Carrier types as two-digit strings after a 9 All row: 01 盒 (pack), 02 条
                    // (carton), 03 件 (case), 04 其他 (other). The codes are strings, so "1" is not
                    // equal to "01".
                    _barCarrierMapping = new BusTableMapping();
                    _barCarrierMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "9",
                                                                                  "全部"
                                                                           });

                    // The leading zero is part of the code value. A row built with "1" would be a
                    // different entry from this one.
                    _barCarrierMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "01",
                                                                                  "盒"
                                                                           });

                    _barCarrierMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "02",
                                                                                  "条"
                                                                           });
                    _barCarrierMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "03",
                                                                                  "件"
                                                                           });

                    _barCarrierMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "04",
                                                                                  "其他"
                                                                           });
                return _barCarrierMapping;
            }
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public static BusTableMapping OperationLogMapping
        {
            get
            {
                    // Operation types in order: -1 All, then 0 to 7. These cover entering or
                    // importing orders, generating formal orders, reading order code segments from
                    // the management machine, linking code segments, sending segments to the
                    // coding machine, receiving its order execution results, sending data back to
                    // the management machine, and 7 for other.
                    _operationLogMapping = new BusTableMapping();
                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "-1",
                                                                                  "全部"
                                                                           });

                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "录入/导入订单"
                                                                           });

                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "生成正式订单"
                                                                           });
                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "2",
                                                                                  "从管理机读取订单码段"
                                                                           });

                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "3",
                                                                                  "订单码段关联"
                                                                           });
                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "4",
                                                                                  "给打码机发送订单码段"
                                                                           });
                  
                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "5",
                                                                                  "接收打码机订单执行情况"
                                                                           });

                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "6",
                                                                                  "数据回送管理机"
                                                                           });

                    // Code 7 is the catch-all entry and is added last, so it stays at the end of
                    // the list.
                    _operationLogMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "7",
                                                                                  "其它"
                                                                           });
                return _operationLogMapping;
            }
        }

        /// <summary>
        /// 临时订单状态
        /// </summary>
        public static BusTableMapping TempOrderStateMapping
        {
            get
            {
                    // Temporary order states, with no All row: 0 temp-table entry or import
                    // started, 1 temp table imported, 2 formal table generated. The codes follow
                    // the order of those steps.
                    _tempOrderStateMapping = new BusTableMapping();

                    _tempOrderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "临时表开始录入/导入"
                                                                           });

                    _tempOrderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "临时表已导入"
                                                                           });

                    _tempOrderStateMapping.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "2",
                                                                                  "正式表已生成"
                                                                           });
                return _tempOrderStateMapping;
            }
        }


        /// <summary>
        /// 仓库类型
        /// </summary>
        public static BusTableMapping WareHouseType
        {
            get
            {
                    // Two rows with no All entry. Like every other list here, it is built fresh on
                    // each read.
                    _wareHouseType = new BusTableMapping();

                    _wareHouseType.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "0",
                                                                                  "暂存库"
                                                                           });

                    _wareHouseType.Data.Tables[0].Rows.Add(new object[] {
                                                                                  "1",
                                                                                  "实体库"
                                                                           });
                return _wareHouseType;
            }
        }

        /// <summary>
        /// Yes/no list for the default-order flag: 0 是 (yes) and 1 否 (no), with no All row. It
        /// follows the same 0 = yes convention as StmaBoolMapping.
        /// </summary>
        public static BusTableMapping IsDefaultOrder
        {
            get
            {
                _isDefaultOrder = new BusTableMapping();

                _isDefaultOrder.Data.Tables[0].Rows.Add(new object[] {
                                                                              "0",
                                                                              "是"
                                                                       });

                _isDefaultOrder.Data.Tables[0].Rows.Add(new object[] {
                                                                              "1",
                                                                              "否"
                                                                       });
                return _isDefaultOrder;
            }
        }
        //品牌名称
        public static BusTableMapping SeriesNameapping
        {
            get
            {
                // Builds the list from the brand table with CB_SERIES_NAME as both the code and
                // the name column, so the code a caller reads back is the series name itself. The
                // extra argument 1 selects a different BusTableMapping constructor overload from
                // the one the other table-based lists use.
                _seriesNameapping = new BusTableMapping(CIG_BRAND_TABLENAME,
                                                       "CB_SERIES_NAME", "CB_SERIES_NAME",1);
                return _seriesNameapping;
            }
        }

        //省份
        public static BusTableMapping ProvinceMapping
        {
            get
            {
                // Same pattern on the organization table, with OC_PROV_NAME as both code and name
                // and the same trailing argument 1. The selected code is therefore the province
                // name.
                _provinceMapping = new BusTableMapping(ORGANIZATION_TABLENAME,
                                                       "OC_PROV_NAME", "OC_PROV_NAME",1);
                return _provinceMapping;
            }
        }

        /// <summary>
        /// Every member of the class is static, so an instance created through this public
        /// constructor carries no state of its own.
        /// </summary>
        public BusBaseCodeHandle()
        {
        }

        #endregion
    }
}
