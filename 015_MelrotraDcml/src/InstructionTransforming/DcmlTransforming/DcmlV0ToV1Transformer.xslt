<?xml version="1.0" encoding="utf-8"?>
<!-- Upgrades a DCML v0 instruction (a DCML root without Version, values in attributes) to DCML v1
     (values in child elements, as the statement parsers read them). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>

  <!-- Elements are copied, their attributes turned into child elements of the same name. -->
  <xsl:template match="node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="@*">
    <xsl:element name="{local-name()}">
      <xsl:value-of select="."/>
    </xsl:element>
  </xsl:template>

  <xsl:template match="/DCML">
    <DCML Version="1">
      <xsl:apply-templates select="node()"/>
    </DCML>
  </xsl:template>

  <!-- The data is read by the XPath functions as it stands. -->
  <xsl:template match="Data">
    <xsl:copy-of select="."/>
  </xsl:template>

  <xsl:template match="@CustomId">
    <xsl:copy/>
  </xsl:template>

  <xsl:template match="@ID|@IDName">
    <Id><xsl:value-of select="."/></Id>
  </xsl:template>

  <xsl:template match="@LCID">
    <Language><xsl:value-of select="."/></Language>
  </xsl:template>

  <xsl:template match="@Filename|Filename">
    <FileName><xsl:value-of select="."/></FileName>
  </xsl:template>

  <!-- Flags are elements whose presence alone counts in v1. -->
  <xsl:template match="@Active|@SelectedForOutput">
    <xsl:if test=". = 'true' or . = '1' or . = '-1'">
      <xsl:element name="{local-name()}"/>
    </xsl:if>
  </xsl:template>

  <xsl:template match="TemplateID">
    <TemplateId><xsl:value-of select="."/></TemplateId>
  </xsl:template>

  <xsl:template match="DocumentID">
    <DocumentId><xsl:value-of select="."/></DocumentId>
  </xsl:template>

  <!-- The text of a named entry becomes its Text or Value element. -->
  <xsl:template match="Bookmark[@Name]/text()|DocumentVariable[@Name]/text()|CustomDocumentProperty[@Name]/text()|BuiltInDocumentProperty[@Name]/text()">
    <Text><xsl:value-of select="."/></Text>
  </xsl:template>

  <xsl:template match="Field[@Name]/text()|CustomXmlPart[@XPath]/text()">
    <Value><xsl:value-of select="."/></Value>
  </xsl:template>

  <!-- Each SaveAsLocation of a statement becomes a target of its one output. -->
  <xsl:template match="*[SaveAsLocation]">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()[not(self::SaveAsLocation)]"/>
      <Outputs>
        <Output>
          <Targets>
            <xsl:apply-templates select="SaveAsLocation"/>
          </Targets>
        </Output>
      </Outputs>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="SaveAsLocation">
    <Target>
      <FileName><xsl:value-of select="@Filename"/></FileName>
      <xsl:if test="@Fileformat">
        <FileFormat><xsl:value-of select="@Fileformat"/></FileFormat>
      </xsl:if>
      <xsl:if test="@FileformatOptions">
        <FileFormatOptions><xsl:value-of select="@FileformatOptions"/></FileFormatOptions>
      </xsl:if>
      <Delivery>
        <xsl:choose>
          <xsl:when test="@DeliveryMethod = 'Download'">
            <Download/>
          </xsl:when>
          <xsl:otherwise>
            <Save>
              <Path><xsl:value-of select="@Path"/></Path>
            </Save>
          </xsl:otherwise>
        </xsl:choose>
      </Delivery>
    </Target>
  </xsl:template>
</xsl:stylesheet>
