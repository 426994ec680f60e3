/*
 * Groups twelve settings sections into one object; StaticEntity.config holds the shared instance.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class BasicConfigInfo
    {
        /// <summary>
        /// Auto-properties start as null, so each section must be assigned before use; PathEntity,
        /// for example, supplies the derived database file path.
        /// </summary>
        public PathEntity PathEntity { get; set; }

        public EmailEntity EmailEntity { get; set; }

        public NormalBuyEntity NormalBuyEntity { get; set; }

        public GrapEntity GrapEntity { get; set; }

        public ColorEntity ColorEntity { get; set; }

        public SingleEntity SingleEntity { get; set; }

        public NoticeEntity NoticeEntity { get; set; }

        public AdminEntity AdminEntity { get; set; }

        public ChanceEntity ChanceEntity { get; set; }

        public BeiYongCaiEntity BeiYongCaiEntity { get; set; }

        public ImageEntity ImageEntity { get; set; }

        public ElseEntity ElseEntity { get; set; }
    }
}
